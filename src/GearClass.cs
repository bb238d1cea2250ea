/// <summary>
/// Plain data holder for one gear entry: its ID, attack and magic ranges, crafter and price, all as
/// integers.
/// </summary>
public class GearClass
{
    public int gearID;

    public int ATKname;
    public int MATKname;
    public int ATKmin;
    public int ATKmax;
    public int magic;
    public int mATK_min;
    public int mATK_max;
    public int crafter;

    public int price;
}

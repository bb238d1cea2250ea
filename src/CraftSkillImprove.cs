/// <summary>
/// 工作台技能加成. Every factor starts neutral: multipliers at 1, and the attack caps at 2 and 3
/// times the base, where the best name tier begins. PutAddIntoCSI folds in the craft skills of one
/// table's worker, three to a group:
/// 501-503 craft time x0.9/x0.8/x0.7;
/// 504 weapon, 505 one-handed, 506 two-handed luck x1.2;
/// 507 armour, 508 shield, 509 head luck x1.2;
/// 510 accessory luck x1.2, 511 furnace extra product x1.5, 512 furnace by-product x1.5;
/// 513 forge, 514 craft table, 515 enchanter attack x1.1;
/// 516 LimitMin +1, 517 LimitMax +1, 518 both +1.
/// </summary>
public class CraftSkillImprove
{
    public float Speed = 1f;
    public float WeaponAdd = 1f;
    public float OnhandAdd = 1f;
    public float TwohandAdd = 1f;
    public float BodyAdd = 1f;
    public float SheldAdd = 1f;
    public float HeadAdd = 1f;
    public float AccessaryAdd = 1f;
    public float ForgeAdd = 1f;
    public float CraftTableAdd = 1f;
    public float EnchanterAdd = 1f;
    public float FurnaceDouble = 1f;
    public float FurnaceSave = 1f;
    public int LimitMin = 2;
    public int LimitMax = 3;

    public void PutAddIntoCSI(CraftTableClass CTC)
    {
        // A table with nobody at it has no skills to add.
        if (CTC.StuffSkills == null)
        {
            return;
        }
        foreach (int skill in CTC.StuffSkills)
        {
            switch (skill)
            {
                case 501: Speed *= 0.9f; break;
                case 502: Speed *= 0.8f; break;
                case 503: Speed *= 0.7f; break;
                case 504: WeaponAdd *= 1.2f; break;
                case 505: OnhandAdd *= 1.2f; break;
                case 506: TwohandAdd *= 1.2f; break;
                case 507: BodyAdd *= 1.2f; break;
                case 508: SheldAdd *= 1.2f; break;
                case 509: HeadAdd *= 1.2f; break;
                case 510: AccessaryAdd *= 1.2f; break;
                case 511: FurnaceDouble *= 1.5f; break;
                case 512: FurnaceSave *= 1.5f; break;
                case 513: ForgeAdd *= 1.1f; break;
                case 514: CraftTableAdd *= 1.1f; break;
                case 515: EnchanterAdd *= 1.1f; break;
                case 516: LimitMin += 1; break;
                case 517: LimitMax += 1; break;
                case 518: LimitMin += 1; LimitMax += 1; break;
            }
        }
    }
}

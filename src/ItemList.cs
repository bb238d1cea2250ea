using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The scene's prefabs, sprites and sounds, handed out through AF.item. Lists are indexed by the
/// IDs the code uses (gear, skill, stuff, enemy, decoration...).
/// </summary>
public class ItemList : MonoBehaviour
{
    // 精灵
    public List<Sprite> GearList;
    public List<Sprite> GearCode;
    public List<Sprite> Skills;
    public List<Sprite> Character;
    public List<Sprite> Enemys;
    public List<Sprite> Food;
    public List<Sprite> Raise;
    public Sprite sprite_unknow;
    // 装饰
    public List<Sprite> Walls;
    public List<Sprite> Floor0;
    public List<Sprite> Floor1;
    public List<Sprite> Floor2;
    public List<Sprite> Rug;
    public List<Sprite> fence0;
    public List<Sprite> fence1;

    // 预制体
    public List<GameObject> Char_prefab;
    public List<GameObject> Pets_prefab;
    public List<GameObject> Enemy_prefab;
    public List<GameObject> Mine;
    public List<GameObject> Tree;
    public List<GameObject> Chest;
    public GameObject Food_prefab;
    public List<GameObject> BGs;
    public GameObject Status_prefab;
    public GameObject Miss;
    public GameObject Hit;
    public GameObject Damage;
    public GameObject AttributeAdd;
    public GameObject CoinPartical;
    public GameObject Shock;

    // 粒子
    public List<GameObject> Partical_Shop;
    public List<GameObject> Partical_Advanture;
    public List<GameObject> ParticalAdvantureBG;

    // 音效 (each with an AudioSource)
    public List<GameObject> AudioShop;
    public List<GameObject> AudioAdvanture;
}

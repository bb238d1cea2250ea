/*
 * Plain data holder pairing an enmeyID with a magic value.
 */
using UnityEngine;

public class EnemyDisplayClass{
    public int enmeyID;
    public int magic;
}

/*
 * Shows one of eight pet sprites: enabling picks a random pet other than the current one, and
 * SetPet steps the index.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class Petchoose : MonoBehaviour
{
    public int PetID;
    public List<Sprite> PetSprites;
    public Image Pet;
    public void OnEnable()
    {
        SetRandomPet();
    }

    public void SetPet(int value)
    {
        PetID += value;
        // Wraps around: from 0 a step of -1 gives 7, and from 7 a step of +1 gives 0.
        if (PetID < 0)
            PetID = 7;
        else if (PetID > 7)
            PetID = 0;
        Pet.sprite = PetSprites[PetID];
    }
    
    public void SetRandomPet()
    {
        int OldValue = PetID;
        while(PetID == OldValue)
        {
            PetID = Random.Range(0, 8);
        }
        Pet.sprite = PetSprites[PetID];
    }
}

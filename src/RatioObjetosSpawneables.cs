/*
 * Pairs one spawnable item with its integer selection weight.
 */
using UnityEngine;

[System.Serializable]
public class RatioObjetosSpawneables<T>
{
    public T objetoDungeon;

    public int ratio;

}

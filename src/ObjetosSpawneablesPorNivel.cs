/*
 * Groups the weighted spawnable entries that apply to one dungeon level.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class ObjetosSpawneablesPorNivel<T>
{
    public NivelDungeonSO nivelDungeon;
    public List<RatioObjetosSpawneables<T>> listaRatioObjetosSpawneables;

}

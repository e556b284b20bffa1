/*
 * Asset holding one character details reference and a name, for whichever code reads it.
 */
using UnityEngine;



[CreateAssetMenu(fileName = "PersonajeActual", menuName = "Scriptable Objects/Personaje/Personaje Actual")]

public class PersonajeActualSO : ScriptableObject


{

    public DetallesPersonajeSO detallesPersonaje;

    public string nombrePersonaje;



}

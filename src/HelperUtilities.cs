using System.Collections;
using UnityEngine;

/// <summary>
/// Utilidades comunes: ratón, ángulos, direcciones de aim, posiciones de spawn y validaciones de
/// los assets en el editor.
/// </summary>
public static class HelperUtilities
{
    /// <summary>
    /// The mouse's screen position seen through the main camera, on the z = 0 plane.
    /// </summary>
    public static Vector3 GetPosicionMouseWorld()
    {
        Vector3 posicionMouseWorld = Camera.main.ScreenToWorldPoint(Input.mousePosition);

        posicionMouseWorld.z = 0f;

        return posicionMouseWorld;
    }

    /// <summary>
    /// Angle of the vector in degrees, from -180 to 180; (0, 1) gives 90.
    /// </summary>
    public static float GetAnguloDeVector(Vector3 vector)
    {
        return Mathf.Atan2(vector.y, vector.x) * Mathf.Rad2Deg;
    }

    /// <summary>
    /// Unit vector pointing at the angle in degrees.
    /// </summary>
    public static Vector3 GetVectorDireccionDeAngulo(float grados)
    {
        return new Vector3(Mathf.Cos(grados * Mathf.Deg2Rad), Mathf.Sin(grados * Mathf.Deg2Rad), 0f);
    }

    /// <summary>
    /// Right from -45 to 22 degrees, UpRight to 67, Up to 112, UpLeft to 158, Left from 158 round
    /// to -135 and Down from -135 to -45.
    /// </summary>
    public static DireccionAim GetDireccionAim(float grados)
    {
        DireccionAim direccionAim;

        if (grados >= 22f && grados <= 67f)
        {
            direccionAim = DireccionAim.UpRight;
        }
        else if (grados > 67f && grados <= 112f)
        {
            direccionAim = DireccionAim.Up;
        }
        else if (grados > 112f && grados <= 158f)
        {
            direccionAim = DireccionAim.UpLeft;
        }
        else if (grados > 158f || grados <= -135f)
        {
            direccionAim = DireccionAim.Left;
        }
        else if (grados > -135f && grados <= -45f)
        {
            direccionAim = DireccionAim.Down;
        }
        else
        {
            direccionAim = DireccionAim.Right;
        }

        return direccionAim;
    }

    /// <summary>
    /// Of the current room's spawn positions, turned to the world through the room's grid, the one
    /// nearest the given point.
    /// </summary>
    public static Vector3 GetPosicionSpawnMasCercana(Vector3 posicion)
    {
        Sala salaActual = GameManager.Instance.GetSalaActual();

        Grid grid = salaActual.salaInstanciada.grid;

        Vector3 posicionSpawnMasCercana = new Vector3(10000f, 10000f, 0f);

        // Recorrer las posiciones de spawn de la sala
        foreach (Vector2Int posicionSpawnSala in salaActual.spawnPositionArray)
        {
            // Convertir la celda de la sala en posición del mundo
            Vector3 posicionSpawnMundo = grid.CellToWorld((Vector3Int)posicionSpawnSala);

            if (Vector3.Distance(posicionSpawnMundo, posicion) < Vector3.Distance(posicionSpawnMasCercana, posicion))
            {
                posicionSpawnMasCercana = posicionSpawnMundo;
            }
        }

        return posicionSpawnMasCercana;
    }

    #region VALIDACIONES
    /// <summary>
    /// Logs and returns true when the string is empty.
    /// </summary>
    public static bool ValidateCheckEmptyString(Object objeto, string nombreCampo, string cadenaAComprobar)
    {
        if (string.IsNullOrEmpty(cadenaAComprobar))
        {
            Debug.Log(nombreCampo + " está vacío y debe tener un valor en el objeto " + objeto.name);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Logs and returns true when the reference is missing.
    /// </summary>
    public static bool ValidateCheckNullValue(Object objeto, string nombreCampo, Object objetoAComprobar)
    {
        if (objetoAComprobar == null)
        {
            Debug.Log(nombreCampo + " es nulo y debe tener un valor en el objeto " + objeto.name);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Logs and returns true when the list is missing, empty or holds a null.
    /// </summary>
    public static bool ValidateCheckEnumerableValues(Object objeto, string nombreCampo, IEnumerable valoresAComprobar)
    {
        bool error = false;
        int contador = 0;

        if (valoresAComprobar == null)
        {
            Debug.Log(nombreCampo + " es nulo en el objeto " + objeto.name);
            return true;
        }

        foreach (object valor in valoresAComprobar)
        {
            if (valor == null)
            {
                Debug.Log(nombreCampo + " tiene valores nulos en el objeto " + objeto.name);
                error = true;
            }
            else
            {
                contador++;
            }
        }

        if (contador == 0)
        {
            Debug.Log(nombreCampo + " no tiene valores en el objeto " + objeto.name);
            error = true;
        }

        return error;
    }

    /// <summary>
    /// Logs and returns true when the value is negative, or zero unless zero is allowed.
    /// </summary>
    public static bool ValidateCheckPositiveValue(Object objeto, string nombreCampo, float valorAComprobar, bool ceroPermitido)
    {
        bool error = ceroPermitido ? valorAComprobar < 0f : valorAComprobar <= 0f;

        if (error)
        {
            Debug.Log(nombreCampo + " debe tener un valor positivo" + (ceroPermitido ? " o cero" : "") + " en el objeto " + objeto.name);
        }
        return error;
    }
    #endregion VALIDACIONES
}

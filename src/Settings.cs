using UnityEngine;

/// <summary>
/// Constantes compartidas: los parámetros del animator y los costes de movimiento de los enemigos.
/// </summary>
public static class Settings
{
    #region PARAMETROS ANIMATOR
    // Parámetros de animación del personaje y de los enemigos
    public static int aimUp = Animator.StringToHash("aimUp");
    public static int aimUpRight = Animator.StringToHash("aimUpRight");
    public static int aimUpLeft = Animator.StringToHash("aimUpLeft");
    public static int aimRight = Animator.StringToHash("aimRight");
    public static int aimLeft = Animator.StringToHash("aimLeft");
    public static int aimDown = Animator.StringToHash("aimDown");
    public static int isIdle = Animator.StringToHash("isIdle");
    public static int isMoving = Animator.StringToHash("isMoving");
    public static int rollUp = Animator.StringToHash("rollUp");
    public static int rollRight = Animator.StringToHash("rollRight");
    public static int rollLeft = Animator.StringToHash("rollLeft");
    public static int rollDown = Animator.StringToHash("rollDown");

    /// <summary>
    /// A speed of 8 plays the character's animations at 1x.
    /// </summary>
    public static float velocidadBaseParaAnimacionDePersonaje = 8f;

    // Parámetro de animación de las puertas
    public static int open = Animator.StringToHash("open");
    #endregion PARAMETROS ANIMATOR

    #region MOVIMIENTO ENEMIGOS (A*)
    // Coste de una celda sin baldosas especiales. Una celda con coste 0 no se puede andar
    public const int costeMovimientoPorDefecto = 40;
    // Coste de una celda de la ruta predilecta por los enemigos
    public const int costeMovimientoRutaPredilecta = 1;
    // Segundos entre dos reconstrucciones de la ruta del enemigo
    public const float intervaloReconstruccionRuta = 0.5f;
    #endregion MOVIMIENTO ENEMIGOS (A*)
}

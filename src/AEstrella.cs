using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Búsqueda A* sobre las celdas de una sala, con GridNodes y Node: ocho vecinos, la menor FCost
/// primero y el coste de cada celda de SalaInstanciada.
/// </summary>
public static class AEstrella
{
    /// <summary>
    /// World positions of the cell centres to walk from the start cell (left out, the enemy is
    /// already there) to the end cell, the first one on top; null when either cell is outside the
    /// room or no path exists. Cells are in the room grid's coordinates.
    /// </summary>
    public static Stack<Vector3> ConstruirRuta(Sala sala, Vector3Int celdaInicio, Vector3Int celdaFin)
    {
        int[,] penalizaciones = sala.salaInstanciada.arrayPenalizacionMovimientoAEstrella;

        // Las celdas se cuentan desde el límite inferior de la plantilla
        Vector2Int inicio = new Vector2Int(celdaInicio.x, celdaInicio.y) - sala.limiteInferiorPlantilla;
        Vector2Int fin = new Vector2Int(celdaFin.x, celdaFin.y) - sala.limiteInferiorPlantilla;

        if (!EsCeldaAndable(inicio.x, inicio.y, penalizaciones) || !EsCeldaAndable(fin.x, fin.y, penalizaciones))
        {
            return null;
        }

        GridNodes gridNodes = new GridNodes(penalizaciones.GetLength(0), penalizaciones.GetLength(1));
        Node nodoInicio = gridNodes.GetGridNode(inicio.x, inicio.y);
        Node nodoFin = gridNodes.GetGridNode(fin.x, fin.y);

        List<Node> listaNodosAbiertos = new List<Node>() { nodoInicio };
        HashSet<Node> nodosCerrados = new HashSet<Node>();

        while (listaNodosAbiertos.Count > 0)
        {
            // El nodo con menor FCost primero
            listaNodosAbiertos.Sort();
            Node nodoActual = listaNodosAbiertos[0];
            listaNodosAbiertos.RemoveAt(0);

            if (nodoActual == nodoFin)
            {
                return CrearRuta(nodoFin, sala);
            }

            nodosCerrados.Add(nodoActual);

            for (int dx = -1; dx <= 1; dx++)
            {
                for (int dy = -1; dy <= 1; dy++)
                {
                    int x = nodoActual.gridPosition.x + dx;
                    int y = nodoActual.gridPosition.y + dy;

                    if ((dx == 0 && dy == 0) || !EsCeldaAndable(x, y, penalizaciones))
                    {
                        continue;
                    }

                    Node nodoVecino = gridNodes.GetGridNode(x, y);

                    if (nodosCerrados.Contains(nodoVecino))
                    {
                        continue;
                    }

                    int nuevoCoste = nodoActual.gCost + GetDistancia(nodoActual, nodoVecino) + penalizaciones[x, y];
                    bool estaAbierto = listaNodosAbiertos.Contains(nodoVecino);

                    if (!estaAbierto || nuevoCoste < nodoVecino.gCost)
                    {
                        nodoVecino.gCost = nuevoCoste;
                        nodoVecino.hCost = GetDistancia(nodoVecino, nodoFin);
                        nodoVecino.parentNode = nodoActual;

                        if (!estaAbierto)
                        {
                            listaNodosAbiertos.Add(nodoVecino);
                        }
                    }
                }
            }
        }

        return null;
    }

    private static bool EsCeldaAndable(int x, int y, int[,] penalizaciones)
    {
        return x >= 0 && y >= 0 && x < penalizaciones.GetLength(0) && y < penalizaciones.GetLength(1) && penalizaciones[x, y] > 0;
    }

    // 10 en recto y 14 en diagonal
    private static int GetDistancia(Node nodoA, Node nodoB)
    {
        int distanciaX = Mathf.Abs(nodoA.gridPosition.x - nodoB.gridPosition.x);
        int distanciaY = Mathf.Abs(nodoA.gridPosition.y - nodoB.gridPosition.y);

        return 14 * Mathf.Min(distanciaX, distanciaY) + 10 * (Mathf.Max(distanciaX, distanciaY) - Mathf.Min(distanciaX, distanciaY));
    }

    private static Stack<Vector3> CrearRuta(Node nodoFin, Sala sala)
    {
        Stack<Vector3> ruta = new Stack<Vector3>();
        Grid grid = sala.salaInstanciada.grid;
        Vector3 mitadCelda = grid.cellSize * 0.5f;

        for (Node nodo = nodoFin; nodo.parentNode != null; nodo = nodo.parentNode)
        {
            Vector3Int celda = new Vector3Int(nodo.gridPosition.x + sala.limiteInferiorPlantilla.x, nodo.gridPosition.y + sala.limiteInferiorPlantilla.y, 0);

            ruta.Push(grid.CellToWorld(celda) + new Vector3(mitadCelda.x, mitadCelda.y, 0f));
        }

        return ruta;
    }
}

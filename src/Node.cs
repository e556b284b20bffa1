/*
 * Holds a fixed grid of path-search nodes. Each node carries its cell position, accumulated and
 * estimated costs, and a parent link, and nodes order by total cost and then by estimated cost.
 */
using UnityEngine;

public class GridNodes
{
    private int width;
    private int height;
    private Node[,] gridNode;

    public GridNodes(int width, int height)
    {
        this.width = width;
        this.height = height;
        gridNode = new Node[width, height];

        for (int x = 0; x < width; x++)
        {
            for (int y = 0; y < height; y++)
            {
                gridNode[x, y] = new Node(new Vector2Int(x, y));
            }
        }
    }

    public Node GetGridNode(int xPosition, int yPosition)
    {
        // Out-of-range coordinates log a message and return null, so callers must check the
        // result.
        if (xPosition >= 0 && yPosition >= 0 && xPosition < width && yPosition < height)
        {
            return gridNode[xPosition, yPosition];
        }
        else
        {
            Debug.Log("El grid Node solicitado se halla fuera de los límites");
            return null;
        }

    }

}

public class Node : System.IComparable<Node>
{
    public Vector2Int gridPosition;
    public int gCost = 0;
    public int hCost = 0;
    public Node parentNode;

    public Node(Vector2Int gridPosition)
    {
        this.gridPosition = gridPosition;
        parentNode = null;
    }

    public int FCost => gCost + hCost;

    public int CompareTo(Node nodeToCompare)
    {
        int result = FCost.CompareTo(nodeToCompare.FCost);

        // Ties on FCost go to the lower hCost: g=10,h=20 and g=14,h=16 both give 30, and the
        // second sorts first.
        if (result == 0)
        {
            result = hCost.CompareTo(nodeToCompare.hCost);
        }
        return result;
    }
}

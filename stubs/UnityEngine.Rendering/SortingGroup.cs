// Stand-in of the Unity engine written for this project: a sorting group only marks the object.
namespace UnityEngine.Rendering
{
    public class SortingGroup : Behaviour { }
}

namespace ZaprTree
{
    /// <summary>How the tree shows the node being dragged.</summary>
    public enum DragCursorType
    {
        None,
        Custom
    }
}

namespace ZaprTree.Enums
{
    /// <summary>What a node of the contact tree stands for.</summary>
    public enum NodeType
    {
        Contact,
        Group,
        Device
    }
}

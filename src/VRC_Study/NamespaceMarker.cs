namespace VRC_Study
{
    /// <summary>
    /// Scen5BookManager imports the namespace VRC_Study but uses nothing from it. C# accepts the
    /// import only of a namespace that holds a type, so it holds this empty one.
    /// </summary>
    internal static class NamespaceMarker
    {
    }

} //end namespace

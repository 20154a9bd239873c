namespace ZalbeNex.Wpf.Controls.Events
{
    /// <summary>
    /// Holder of the documentation of the namespace of the WPF controls' events, which the route tasks'
    /// monitoring imports.
    /// </summary>
    class NamespaceDoc
    {
    }
}

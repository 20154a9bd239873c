namespace Scout.Common.DeepCopy
{
    /// <summary>
    /// Marks a type that AltCopy may copy in depth.
    /// </summary>
    public interface ICopyable
    {
    }
}

namespace MCX.Global
{
    /// <summary>
    /// The program's shared state; GlobalCls holds it.
    /// </summary>
    public interface IGlobal
    {
    }
}

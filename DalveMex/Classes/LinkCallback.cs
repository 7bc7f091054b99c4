namespace DalveMex.Classes
{
    /// <summary>
    /// Called with the path of a found mail to be linked.
    /// </summary>
    public delegate void LinkCallback(string sFilename);
}

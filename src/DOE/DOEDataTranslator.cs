namespace DOE
{
    /// <summary>
    /// Hands its stored fields, in a fixed order, to a data processor.
    /// </summary>
    public interface DOEDataTranslator
    {
        void Translate(DOEDataProcessor p);
    }
}

namespace DOE
{
    /// <summary>
    /// Kinds of tween creators; each number is the creator's index in DOETweenCreators.Makers and
    /// is what saved data stores.
    /// </summary>
    public enum DOETweenCreatorTypes
    {
        RandMove,
        RandLocalMove,
        RandRotate,
        RandLocalRotate,
        RandScale,
        RandFade,
        Fade,
        Scale
    }
}

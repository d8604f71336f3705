namespace Carbon.Enums
{
    /// <summary>
    /// Kind of an entry in the model selection: a model group (Parent) or a single model (Child).
    /// </summary>
    public enum ModelTypeEnum
    {
        Child,
        Parent
    }
}

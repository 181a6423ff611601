namespace kCura.Relativity.Client.DTOs.Attributes
{
/// <summary>
/// DTO attributes are used to tag each DTO class property with features related 
/// to how they're submitted/interpreted by Relativity.
/// </summary>
    internal class NamespaceDoc {}
}

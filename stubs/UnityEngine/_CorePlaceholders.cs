// Placeholders for the other engine helper's types, until merge (this file is deleted then).
namespace UnityEngine
{
    public class SerializeField : System.Attribute { }
    public class TextAsset : Object { public TextAsset(string text) => this.text = text; public string text { get; } }
}

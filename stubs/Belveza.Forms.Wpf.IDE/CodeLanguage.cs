// Stand-in for the vendor's WPF code editor (Belveza.Forms.Wpf.IDE), which cannot run under Mono:
// the languages a document can be edited in.
namespace Belveza.Forms.Wpf.IDE
{
    public enum CodeLanguage
    {
        JavaScript
    }
}

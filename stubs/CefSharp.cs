// Stand-in for the CefSharp browser library, which the registry does not serve. Form1.2.cs and
// Form1.3.cs import its two namespaces and call none of its members.
namespace CefSharp
{
}

namespace CefSharp.WinForms
{
}

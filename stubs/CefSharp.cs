// Stand-in for the CefSharp browser library, which the registry does not serve.
// Form1.Events.cs and Form1.Methods.cs import its two namespaces and call none of its members.
namespace CefSharp
{
}

namespace CefSharp.WinForms
{
}

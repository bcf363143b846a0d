// The namespace of the method parameters, imported by Choice.cs.
namespace SeltaNia.Odtc.MethodXML.Parameters
{
}

/*
 * Turns the WSDL text of a device into C# source for a WCF client and compiles it into an
 * assembly. GetAssembly keys the result by the SHA-1 hash of the WSDL text. When caching, it looks
 * the key up in memory and then as a DLL in the temp folder before generating anything. Generate
 * writes a service contract interface for the named port type, a wrapped message contract class
 * for each operation input and output, and a class for each top-level complexType of the inline
 * schema. The helpers map XSD types and names into that source.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Linq;
using Microsoft.CSharp;

namespace SeltaNia
{
    /// <summary>
    /// Generates the WCF client of a device from its WSDL (document/literal wrapped, schema inline) and compiles it.
    /// </summary>
    internal static class ClientGenerator
    {
        private static readonly XNamespace Wsdl = "http://schemas.xmlsoap.org/wsdl/";
        private static readonly XNamespace Xs = "http://www.w3.org/2001/XMLSchema";
        private static readonly XNamespace Soap = "http://schemas.xmlsoap.org/wsdl/soap/";
        /// <summary>
        /// Holds compiled assemblies by WSDL hash. It is filled only when GetAssembly is called
        /// with cache set, and it is used only under its own lock.
        /// </summary>
        private static readonly Dictionary<string, Assembly> Cache = new Dictionary<string, Assembly>();

        /// <summary>
        /// Maps XSD local type names to C# types. Every value except string is a value type, which
        /// Field relies on to make nillable elements nullable.
        /// </summary>
        private static readonly Dictionary<string, string> XsdTypes = new Dictionary<string, string>
        {
            { "int", "int" }, { "long", "long" }, { "short", "short" }, { "unsignedShort", "ushort" }, { "unsignedInt", "uint" },
            { "boolean", "bool" }, { "double", "double" }, { "float", "float" }, { "dateTime", "System.DateTime" },
            { "string", "string" }, { "duration", "string" }, { "anyURI", "string" }
        };

        /// <summary>
        /// Returns the compiled client of the WSDL; with cache set, a client compiled earlier for the same WSDL is reused.
        /// </summary>
        public static Assembly GetAssembly(string wsdlText, string contractName, bool cache)
        {
            string key;
            using (var sha = SHA1.Create())
            {
                // The key is the SHA-1 hash as 40 lower-case hex characters and depends only on
                // the WSDL text.
                key = string.Concat(sha.ComputeHash(Encoding.UTF8.GetBytes(wsdlText)).Select(b => b.ToString("x2")));
            }
            string file = Path.Combine(Path.GetTempPath(), "SeltaNia.Proxy", key + ".dll");
            // The lock covers lookup, generation, compilation and loading, so with cache set, two
            // threads asking for the same WSDL compile it once.
            lock (Cache)
            {
                if (cache && Cache.TryGetValue(key, out Assembly known)) return known;
                if (cache && File.Exists(file)) return Cache[key] = Assembly.LoadFile(file);
                // The P prefix keeps the namespace a valid identifier when the hash begins with a
                // digit.
                string source = Generate(XDocument.Parse(wsdlText), contractName, "SeltaNia.Proxy.P" + key);
                var parameters = new CompilerParameters(new[] { "System.dll", "System.Xml.dll", "System.ServiceModel.dll", "System.Runtime.Serialization.dll" });
                if (cache)
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(file));
                    parameters.OutputAssembly = file;
                }
                else
                {
                    // Without cache the assembly lives only in memory and is neither written to
                    // disk nor kept in Cache, so every such call compiles again.
                    parameters.GenerateInMemory = true;
                }
                CompilerResults results;
                using (var provider = new CSharpCodeProvider())
                {
                    results = provider.CompileAssemblyFromSource(parameters, source);
                }
                // Warnings are ignored, and only the first error goes into the ConnectException.
                CompilerError error = results.Errors.Cast<CompilerError>().FirstOrDefault(e => !e.IsWarning);
                if (error != null) throw new ConnectException("The client of " + contractName + " could not be compiled: " + error.ErrorText);
                // A cached assembly is loaded from the file the compiler wrote, the same way a
                // later call loads it from disk.
                Assembly assembly = cache ? Assembly.LoadFile(file) : results.CompiledAssembly;
                if (cache) Cache[key] = assembly;
                return assembly;
            }
        }

        private static string Generate(XDocument wsdl, string contractName, string ns)
        {
            XElement definitions = wsdl.Root;
            XElement schema = definitions.Element(Wsdl + "types").Element(Xs + "schema");
            string tns = Literal((string)schema.Attribute("targetNamespace"));
            XElement portType = definitions.Elements(Wsdl + "portType").First(p => (string)p.Attribute("name") == contractName);
            XElement binding = definitions.Elements(Wsdl + "binding").First(b => LocalName((string)b.Attribute("type")) == contractName);
            var code = new StringBuilder();
            code.AppendLine("namespace " + ns + " {");
            code.AppendLine("using System.ServiceModel; using System.Xml.Serialization;");
            code.AppendLine($"[ServiceContract(Name=\"{contractName}\", Namespace=\"{tns}\")] [XmlSerializerFormat]");
            code.AppendLine("public interface " + Identifier(contractName) + " {");
            var messages = new StringBuilder();
            foreach (XElement op in portType.Elements(Wsdl + "operation"))
            {
                string name = Identifier((string)op.Attribute("name"));
                string doc = (string)op.Element(Wsdl + "documentation") ?? "";
                // The soapAction comes from the binding operation of the same name; a missing
                // binding operation or soap:operation throws here.
                string action = (string)binding.Elements(Wsdl + "operation").First(o => (string)o.Attribute("name") == name)
                                               .Element(Soap + "operation").Attribute("soapAction");
                string input = MessageElement(definitions, (string)op.Element(Wsdl + "input").Attribute("message"));
                string output = MessageElement(definitions, (string)op.Element(Wsdl + "output").Attribute("message"));
                // The documentation goes into a verbatim string, where only quotes need doubling;
                // the action goes into a regular string and is escaped by Literal.
                code.AppendLine($"[OperationContract(Action=\"{Literal(action)}\", ReplyAction=\"*\")] [XmlSerializerFormat] [System.ComponentModel.Description(@\"{doc.Replace("\"", "\"\"")}\")]");
                code.AppendLine($"{name}ResponseMessage {name}({name}RequestMessage request);");
                // Message classes are collected apart and appended after the interface is closed,
                // since a class cannot be declared inside the interface.
                messages.Append(Message(schema, tns, input, name + "RequestMessage"));
                messages.Append(Message(schema, tns, output, name + "ResponseMessage"));
            }
            code.AppendLine("}");
            code.Append(messages);
            foreach (XElement type in schema.Elements(Xs + "complexType"))
            {
                code.AppendLine($"[XmlType(Namespace=\"{tns}\")] public class {Identifier((string)type.Attribute("name"))} {{");
                int order = 0;
                // Attributes(e, false) ends with a separator when it returns anything, so a
                // nillable int element gives [XmlElement(IsNullable=true, Order=0)]. Order numbers
                // the members in schema sequence order.
                foreach (XElement e in Sequence(type)) code.AppendLine($"[XmlElement({Attributes(e, false)}Order={order++})] public {Field(e)};");
                code.AppendLine("}");
            }
            code.AppendLine("}");
            return code.ToString();
        }

        private static string Message(XElement schema, string tns, string element, string className)
        {
            // The wrapper is the top-level xs:element named by the message part, and the sequence
            // of its inline complexType gives the body members in order.
            XElement e = schema.Elements(Xs + "element").First(x => (string)x.Attribute("name") == element);
            var code = new StringBuilder();
            code.AppendLine($"[MessageContract(WrapperName=\"{Literal(element)}\", WrapperNamespace=\"{tns}\", IsWrapped=true)] public class {className} {{");
            int order = 0;
            foreach (XElement member in Sequence(e.Element(Xs + "complexType")))
            {
                code.AppendLine($"[MessageBodyMember(Namespace=\"{tns}\", Order={order++})] [XmlElement({Attributes(member, true)})] public {Field(member)};");
            }
            code.AppendLine("}");
            return code.ToString();
        }

        private static IEnumerable<XElement> Sequence(XElement complexType)
        {
            // An element without a complexType or sequence yields no members and so gives an empty
            // class rather than an error.
            return complexType?.Element(Xs + "sequence")?.Elements(Xs + "element") ?? Enumerable.Empty<XElement>();
        }

        private static string Attributes(XElement element, bool last)
        {
            var parts = new List<string>();
            if ((bool?)element.Attribute("nillable") == true) parts.Add("IsNullable=true");
            if (LocalName((string)element.Attribute("type")) == "duration") parts.Add("DataType=\"duration\"");
            string text = string.Join(", ", parts);
            // last means nothing follows inside the parentheses of the attribute, so no separator
            // is appended.
            return last || text.Length == 0 ? text : text + ", ";
        }

        private static string Field(XElement element)
        {
            string xsdType = (string)element.Attribute("type");
            // A type prefixed tns: names a generated class even if its local name matches an XSD
            // name, such as a schema type called string.
            string type = XsdTypes.TryGetValue(LocalName(xsdType), out string mapped) && !xsdType.StartsWith("tns:", StringComparison.Ordinal)
                              ? mapped
                              : Identifier(LocalName(xsdType));
            bool valueType = type != "string" && XsdTypes.ContainsValue(type);
            // Example: an element named requestId with type xs:int and nillable true gives
            // System.Nullable<int> requestId. A nillable string stays string.
            if (valueType && (bool?)element.Attribute("nillable") == true) type = "System.Nullable<" + type + ">";
            return type + " " + Identifier((string)element.Attribute("name"));
        }

        /// <summary>
        /// The text as the content of a C# string literal: quotes, backslashes, control and non-ASCII characters escaped.
        /// </summary>
        private static string Literal(string text)
        {
            return string.Concat((text ?? "").Select(c => c == '"' || c == '\\' || c < ' ' || c > '~' ? "\\u" + ((int)c).ToString("x4") : c.ToString()));
        }

        /// <summary>
        /// The name as a C# identifier; a WSDL name that is none cannot be compiled into the client.
        /// </summary>
        private static string Identifier(string name)
        {
            // Only ASCII letters, digits and underscores are accepted, and the name must not start
            // with a digit.
            if (name == null || !System.Text.RegularExpressions.Regex.IsMatch(name, "^[A-Za-z_][A-Za-z0-9_]*$"))
            {
                throw new ConnectException("The WSDL names '" + name + "', which is no identifier.");
            }
            return name;
        }

        private static string MessageElement(XElement definitions, string qualifiedMessage)
        {
            XElement message = definitions.Elements(Wsdl + "message").First(m => (string)m.Attribute("name") == LocalName(qualifiedMessage));
            // Example: the message attribute tns:Reset finds the message named Reset and returns
            // the local name of the element of its first part.
            return LocalName((string)message.Element(Wsdl + "part").Attribute("element"));
        }

        private static string LocalName(string qualified)
        {
            // With no colon, IndexOf gives -1 and the whole name is returned, so xs:int and int
            // both give int.
            return qualified == null ? null : qualified.Substring(qualified.IndexOf(':') + 1);
        }
    }
}

/*
 * A named, described method that renders itself as XML and reports expected duration.
 */
using System;

namespace SeltaNia.Odtc.MethodXML
{
    public interface IMethod
    {
        string MethodName { get; set; }
        string Description { get; set; }
        string GetXml(System.Xml.Formatting formatting);
        TimeSpan ExpectedDuration { get; }
    }
}

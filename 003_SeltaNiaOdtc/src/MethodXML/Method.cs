using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace SeltaNia.Odtc.MethodXML
{
    /// <summary>
    /// Describes a method, including all steps and PIDSettings.
    /// </summary>
    [Serializable]
    public class Method : IMethod, IEquatable<Method>
    {
        // made once: a serializer with a root attribute is not cached by the framework
        private static readonly XmlSerializer MethodSerializer = new XmlSerializer(typeof(Method), new XmlRootAttribute("Method"));

        /// <summary>
        /// Contains a generic extension
        /// </summary>
        [NonSerialized]
        private XmlElement extension;


        /// <summary>
        /// The name by which the method will be referenced
        /// </summary>
        [XmlAttribute(AttributeName = "methodName")]
        public string MethodName
        {
            get;
            set;
        }

        /// <summary>
        /// The name of the method creator (user’s  name)
        /// </summary>
        [XmlAttribute(AttributeName = "creator")]
        public string Creator
        {
            get;
            set;
        }

        /// <summary>
        /// The method description
        /// </summary>
        [XmlAttribute(AttributeName = "description")]
        public string Description
        {
            get;
            set;
        }

        /// <summary>
        /// The time and date of method creation
        /// </summary>
        [XmlAttribute(AttributeName = "dateTime")]
        public DateTime DateTime
        {
            get;
            set;
        }

        /// <summary>
        /// Version of ODTC (=VariantCode)
        /// </summary>
        [XmlElement(ElementName = "Variant")]
        public int Variant
        {
            get;
            set;
        }

        /// <summary>
        /// Plate type code (1=skirted, 0=non skirted) [for detailed information see ODTC specification]
        /// </summary>
        [XmlElement(ElementName = "PlateType")]
        public int PlateType
        {
            get;
            set;
        }

        /// <summary>
        /// The fluid quantity [µl]
        /// </summary>
        [XmlElement(ElementName = "FluidQuantity")]
        public int FluidQuantitiy
        {
            get;
            set;
        }

        /// <summary>
        /// Indicates if the heated lid should stay on for a defined time after the method is finished (Value=true)
        /// </summary>
        [XmlElement(ElementName = "PostHeating")]
        public bool PostHeating
        {
            get;
            set;
        }

        /// <summary>
        /// The target temperature of the block at the beginning of the method
        /// </summary>
        [XmlElement(ElementName = "StartBlockTemperature")]
        public double StartBlockTemperature
        {
            get;
            set;
        }

        /// <summary>
        /// The target temperature of the lid at the beginning of the method
        /// </summary>
        [XmlElement(ElementName = "StartLidTemperature")]
        public byte StartLidTemperature
        {
            get;
            set;
        }

        /// <summary>
        /// Contains information about all steps of the method.
        /// </summary>
        [XmlElement(ElementName = "Step")]
        public List<Step> Steps
        {
            get;
            set;
        }

        /// <summary>
        /// Contains all PID’s the device cycles through when reaching different target temperatures. Can be NULL.<br/>
        /// If not set, PID settings from last cycle will be reused (as in original software).
        /// </summary>
        [XmlArray(ElementName = "PIDSet"), XmlArrayItem(ElementName = "PID")]
        public List<PID> PIDSet
        {
            get;
            set;
        }

        /// <summary>
        /// The generic Extension.
        /// </summary>
        [XmlAnyElement]
        public XmlElement Extension
        {
            get { return extension; }
            set { extension = value; }
        }

        /// <summary>
        /// Accumulator for CalcTotalDuration. Every read of ExpectedDuration shares it, so it holds
        /// a meaningful value only during one read.
        /// </summary>
        [NonSerialized]
        private TimeSpan _totalDuration;
        /// <summary>
        /// Gets the expected duration of the method.
        /// </summary>
        /// <remarks>
        /// Calculation of predicted method duration rounded up to complete seconds.
        /// </remarks>
        [XmlIgnore]
        public TimeSpan ExpectedDuration
        {
            get
            {
                // Reset first. CalcTotalDuration only adds to the field, so without this each read
                // would include the previous result.
                _totalDuration = TimeSpan.Zero;

                Node root = BuildStepTree();

                CalcTotalDuration(root);

                return _totalDuration;
            }
        }

        /// <summary>
        /// Builds the steps in reverse run order. The root is the last step, each child is the step
        /// run just before its parent, and the chain ends in a node for the start temperature.
        /// Steps must hold at least one item, since an empty list throws on the indexer below.
        /// </summary>
        private Node BuildStepTree()
        {
            var root = new Node(Steps[Steps.Count - 1]);
            var loopList = new List<Node>();
            if (root.Step.GoToNumber != 0)
                loopList.Add(root);

            var last = root;
            // Not a real step. It carries only StartBlockTemperature, so the first step is timed
            // from the block's start temperature. It has no children and adds no time itself.
            var hack = new Node(new Step { BlockTemperature = StartBlockTemperature });
            // With one step the loop below does not run, so the start node is attached here.
            if (Steps.Count == 1)
                root.AddNode(hack);
            for (int i = Steps.Count - 2; i >= 0; i--)
            {
                var step = Steps[i];

                var current = new Node(step);

                if (step.GoToNumber != 0)
                    loopList.Add(current);


                last.AddNode(current);

                last = current;

                // Once the first step is linked, each jump step gets LoopNumber extra passes added
                // as further branches under its node.
                if (i == 0)
                {
                    last.AddNode(hack);

                    if (loopList.Count != 0)
                    {
                        foreach (var item in loopList)
                        {
                            for (var j = 0; j < item.Step.LoopNumber; j++)
                            {
                                BuildCycle(item);
                            }
                        }
                    }
                }
            }

            return root;
        }

        /// <summary>
        /// Adds one extra pass of a jump as a branch under the jump's node: the steps from the jump
        /// back to its target, then the jump step again. That last step is returned as a leaf so
        /// callers can continue the chain from it. Number and GoToNumber are 1-based, and Number
        /// must match the step's position in Steps. Example: steps 1 to 3, where step 3 jumps to 2
        /// once. The main chain 3, 2, 1, start gains the branch 3, 2, 3. Step 3 is then counted
        /// twice, and step 2 is also timed from step 3's temperature.
        /// </summary>
        private Node BuildCycle(Node item)
        {
            if (item == null)
                return null;

            var goToNumber = item.Step.GoToNumber - 1;
            var itemNumber = item.Step.Number - 1;

            for (int i = 1; i <= itemNumber - goToNumber; i++)
            {
                var node = new Node(Steps[itemNumber - i]);

                item.AddNode(node);

                // A nested jump is expanded in place, and the chain continues from the copy of the
                // nested jump step it returns.
                if (node.Step.GoToNumber != 0)
                {
                    for (var j = 0; j < node.Step.LoopNumber; j++)
                    {
                        item = BuildCycle(node);
                    }
                }
                else
                    item = node;
            }

            var nextNode = new Node(Steps[itemNumber]);

            item.AddNode(nextNode);

            return nextNode;
        }

        /// <summary>
        /// Each edge adds the parent step's duration, using the child's block temperature as the
        /// temperature the step starts from. Leaves add nothing, so neither the start node nor the
        /// step returned by BuildCycle is timed on its own.
        /// </summary>
        private void CalcTotalDuration(Node node)
        {
            if (node == null)
                return;

            foreach (var c in node.Nodes)
            {
                var dura = node.Step.CalcDuration(c.Step.BlockTemperature);

                _totalDuration = _totalDuration.Add(dura);

                CalcTotalDuration(c);
            }
        }

        /// <summary>
        /// Tree node. The same Step can appear in several nodes when a loop repeats it.
        /// </summary>
        private class Node
        {
            private readonly Step _step;
            private readonly List<Node> _nodes = new List<Node>();

            public Node(Step step)
            {
                _step = step;
            }

            public void AddNode(Node step)
            {
                _nodes.Add(step);
            }

            public Step Step
            {
                get { return _step; }
            }

            public List<Node> Nodes
            {
                get { return _nodes; }
            }
        }

        public override bool Equals(object obj)
        {
            return this.Equals(obj as Method);
        }

        /// <summary>
        /// Creator, Description, DateTime and Extension are not compared, so methods that differ
        /// only in those are equal. Temperatures are compared exactly.
        /// </summary>
        public bool Equals(Method other)
        {
            return other != null &&
                   MethodName == other.MethodName &&
                   Variant == other.Variant &&
                   PlateType == other.PlateType &&
                   FluidQuantitiy == other.FluidQuantitiy &&
                   PostHeating == other.PostHeating &&
                   StartBlockTemperature == other.StartBlockTemperature &&
                   StartLidTemperature == other.StartLidTemperature &&
                   Step.DefaultStepListEqualityComparer.Equals(Steps, other.Steps) &&
                   PID.PidListEqualityComparer.Equals(PIDSet, other.PIDSet);
        }


        /// <summary>
        /// Returns a string of the current Method object.
        /// </summary>
        /// <param name="formatting">Not needed. Use <see cref="Formatting.None"/> for maximum output.</param>
        /// <returns>Returns a string of the current Method object.</returns>
        public string GetXml(System.Xml.Formatting formatting = Formatting.Indented)
        {
            var ns = new XmlSerializerNamespaces();
            // Mapping an empty prefix to an empty namespace stops the serializer from declaring
            // the xsi and xsd namespaces on the root.
            ns.Add("", "");
            using (var str = new MemoryStream())
            using (var sr = new StreamReader(str))
            using (var xtw = new NoTypeXMLTextWriter(str, Encoding.UTF8))
            {
                xtw.Formatting = formatting;
                MethodSerializer.Serialize(xtw, this, ns);
                // Rewind so the reader starts at the beginning of what was written.
                str.Position = 0;
                return sr.ReadToEnd();

            }
        }
        

        /// <summary>
        /// A NoTypeXMLTextWriter.
        /// </summary>
        private class NoTypeXMLTextWriter : XmlTextWriter
        {
            /// <summary>
            /// True from the start of a dropped attribute until its end. Any text written in
            /// between is that attribute's value and is suppressed.
            /// </summary>
            private bool skip;

            public NoTypeXMLTextWriter(TextWriter w) : base(w) { }
            public NoTypeXMLTextWriter(Stream w, Encoding encoding) : base(w, encoding) { }
            public NoTypeXMLTextWriter(string filename, Encoding encoding) : base(filename, encoding) { }

            /// <summary>
            /// Sets the namespace to empty, if type is anonymous.
            /// </summary>
            public override void WriteStartAttribute(string prefix, string localName, string ns)
            {
                // Drops xsi:type annotations and the q1 prefix declaration the serializer
                // generates for them, so the output carries no serializer type information.
                if ((ns == "http://www.w3.org/2001/XMLSchema-instance") && (localName == "type"))
                {
                    this.skip = true;
                    return;
                }
                if ((ns == "http://www.w3.org/2000/xmlns/") && (localName == "q1"))
                {
                    this.skip = true;
                    return;
                }
                base.WriteStartAttribute(prefix, localName, ns);
            }

            /// <summary>
            /// Skips text, if type is anonymous.
            /// </summary>
            public override void WriteString(string text)
            {
                if (!this.skip)
                {
                    base.WriteString(text);
                }
            }
            /// <summary>
            /// Skips to write end attribute, if type is anonymous.
            /// </summary>
            public override void WriteEndAttribute()
            {
                if (!this.skip)
                {
                    base.WriteEndAttribute();
                }
                // Cleared on every attribute end, so a dropped attribute never suppresses the next
                // one.
                this.skip = false;
            }
        }
    }
}

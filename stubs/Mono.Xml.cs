// Stand-in for Mono's XML parser (Mono.Xml.SecurityParser), which Unity exposes and .NET lacks.
// Builds the System.Security.SecurityElement tree of the XML with System.Xml.
using System.Security;
using System.Xml;

namespace Mono.Xml
{
	public class SecurityParser
	{
		SecurityElement root;

		public void LoadXml(string xml)
		{
			XmlDocument doc = new XmlDocument();
			doc.LoadXml(xml);
			root = ToElement(doc.DocumentElement);
		}

		public SecurityElement ToXml()
		{
			return root;
		}

		// Children stay null where an element has none, as SecurityElement keeps them.
		static SecurityElement ToElement(XmlElement xe)
		{
			SecurityElement se = new SecurityElement(xe.Name);
			foreach (XmlAttribute a in xe.Attributes)
			{
				se.AddAttribute(a.Name, SecurityElement.Escape(a.Value));
			}

			foreach (XmlNode n in xe.ChildNodes)
			{
				if (n is XmlElement)
				{
					se.AddChild(ToElement((XmlElement)n));
				}
			}

			return se;
		}
	}
}

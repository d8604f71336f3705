using System.Xml;

namespace Carbon.Helpers
{
	public static class XmlHelper
	{
		/// <summary> An element &lt;name Value="value"/&gt; of the document (not yet appended). </summary>
		public static XmlElement CreateAttributeValueNode(string name, string value, XmlDocument document)
		{
			XmlElement element = document.CreateElement(name);
			element.SetAttribute("Value", value ?? string.Empty);
			return element;
		}
	}
}

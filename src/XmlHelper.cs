/*
 * Static helpers that each parse an XML string or file into a fresh XmlDocument, locate one node
 * by XPath with SelectSingleNode, read or change it, and return the whole document re-serialized
 * as OuterXml. Their output strings can be fed back into the next helper and finally into SaveXml
 * to write a file. Each helper catches all exceptions, logs the message through Common.Log and
 * returns an empty string, or false for SaveXml, so an empty result means the input, XPath or
 * target node was not usable.
 */
using System;
using System.Xml;

public class XmlHelper
{
    public XmlHelper()
    {
    }

    public static string GetXml(string path)
    {	
		string xml = string.Empty;
        try
        {
            var doc = new XmlDocument();
            // A null resolver stops the parser from fetching external DTDs or entity files while
            // loading.
            doc.XmlResolver = null;
            // Load accepts a file path or URI; OuterXml then gives the whole document as one
            // string.
            doc.Load(path);
			xml = doc.OuterXml;
        }
        catch (Exception e)
        {
            Common.Log(e.Message);
        }
		return xml;
    }
	
    public static string GetNode(string xml, string node)
    {
        string returnValue = String.Empty;

        try
        {
            var doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.LoadXml(xml);
            XmlNode n = doc.SelectSingleNode(node);
            // An XPath that matches nothing leaves n null, and the resulting
            // NullReferenceException is logged, giving an empty result.
            returnValue = n.OuterXml;
        }
        catch (System.Exception e)
        {
            Common.Log(e.Message);
        }
        return returnValue;
    }


    public static string Read(string xml, string node, string attribute)
    {
        string returnValue = String.Empty;

        try
        {
            var doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.LoadXml(xml);
            XmlNode n = doc.SelectSingleNode(node);

            if (n == null)
            {
                returnValue = string.Empty;
            }
            else
            {
                // An empty attribute name returns the node's text; a named attribute the node
                // lacks makes the indexer return null, so .Value throws and the result stays
                // empty.
                returnValue = attribute.Equals(String.Empty) ? n.InnerText : n.Attributes[attribute].Value;
            }
        }
        catch (System.Exception e)
        {
            Common.Log(e.Message);
        }
        return returnValue;
    }

    public static string Insert(string xml, string node, string element, string attribute, string value)
    {
        string returnValue = String.Empty;

        try
        {   
            var doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.LoadXml(xml);

            XmlNode n = doc.SelectSingleNode(node);

            // Four cases: empty element and empty attribute return the document unchanged; an
            // empty element sets the attribute on the matched node; otherwise a new child gets
            // either text or the attribute. Example: "<r/>", "r", "i", "", "5" gives
            // "<r><i>5</i></r>".
            if (element.Equals(String.Empty))
            {
                if (!attribute.Equals(String.Empty))
                {
                    // The cast throws InvalidCastException when the XPath selects a non-element
                    // node such as an attribute or text node.
                    var dn = (XmlElement)n;
                    dn.SetAttribute(attribute, value); // 增加需要修改的节点属性
                }
            }
            else
            {
                var dn = doc.CreateElement(element); // 需要增加的节点名

                if (attribute.Equals(String.Empty))
                {
                    dn.InnerText = value; // 增加节点的值
                }
                else
                {
                    dn.SetAttribute(attribute, value); // 增加需要修改的节点属性
                }
                n.AppendChild(dn);
            }

            returnValue = doc.OuterXml;
        }
        catch (System.Exception e)
        {
            Common.Log(e.Message);
        }
        return returnValue;
    }

    public static string Update(string xml, string node, string attribute, string value)
    {
        string returnValue = String.Empty;
        try
        {
            var doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.LoadXml(xml);
            XmlNode n = doc.SelectSingleNode(node);

            var dn = (XmlElement)n;
            if (attribute.Equals(String.Empty))
            {
                // Setting InnerText replaces all of the node's children with one text node.
                dn.InnerText = value;
            }
            else
            {
                dn.SetAttribute(attribute, value);
            }

            returnValue = doc.OuterXml;
        }
        catch (System.Exception e)
        {
            Common.Log(e.Message);
        }
        return returnValue;
    }

    public static string Delete(string xml, string node, string attribute)
    {
        string returnValue = String.Empty;
        try
        {
            var doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.LoadXml(xml);
            XmlNode n = doc.SelectSingleNode(node);
            // The cast runs before the branch, so a non-element match fails even when the whole
            // node is to be removed.
            var dn = (XmlElement)n;
            if (attribute.Equals(String.Empty))
            {
                n.ParentNode.RemoveChild(n); // 删除节点
            }
            else
            {
                // RemoveAttribute does nothing when the attribute is absent, so the document comes
                // back unchanged.
                dn.RemoveAttribute(attribute); // 删除节点属性
            }
            returnValue = doc.OuterXml;
        }
        catch (System.Exception e)
        {
            Common.Log(e.Message);
        }
        return returnValue;
    }
	
	public static bool SaveXml(string xml, string path)
	{
		 bool returnValue = false;
		try
		{
			var doc = new XmlDocument();
			doc.XmlResolver = null;
			// The string is re-parsed before saving, so malformed XML throws here and nothing is
			// written to path.
			doc.LoadXml(xml);
			doc.Save(path);
		    returnValue = true;
		}
		catch (Exception e)
		{
			Common.Log(e.Message);
			return false;
		}
		return returnValue;
	}
}

/*
 * Reads the App_Data XML file node by node on page load, taking the to and from attributes and
 * text of each message element, then writes one element to the response.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Diagnostics;
using System.Xml;

namespace XmlParsingStream
{
    public class Default : System.Web.UI.Page
    {
        protected HtmlForm form1;

        protected void Page_Load(object sender, EventArgs e)
        {
            using (var rdr = XmlReader.Create(Server.MapPath("~/App_Data/Data.xml")))
            while (rdr.NodeType == XmlNodeType.Element && rdr.LocalName == "message" || rdr.Read())
            {
                Debugger.Log(0, "info", $"read: {rdr.Name}\n");
                if (rdr.IsStartElement())
                {
                    switch (rdr.LocalName)
                    {
                        case "message":
                            var to = rdr.GetAttribute("to");
                            var from = rdr.GetAttribute("from");
                            // Reads the text content and advances the reader past the end tag, so
                            // the loop takes a message that follows at once without another Read.
                            var msg = rdr.ReadElementString();
                            break;
                    }
                }
            }

            var writer = XmlWriter.Create(Response.Output);

            writer.WriteStartElement("messges");
            // Close flushes what the writer has buffered into the response output.
            writer.Close();
        }
    }
}

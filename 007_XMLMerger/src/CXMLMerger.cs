using System;
using System.IO;
using System.Xml;

namespace XMLMerger
{
	public class CXMLMerger  
	{
		[STAThread]
		static int Main(string[] args)
		{	
			// The exit code is 0 after a merge and 1 after a failure or a usage error.
			int retValue=1;
			if (args.Length<3)
			{
				Console.Out.WriteLine("Syntax error. Usage :" + Environment.NewLine  + 
					"XMLMerger <original file> <update file> <destination file> "+ Environment.NewLine +
					" Example: XMLMerger config_old.xml config_new.xml config.xml"
					) ;
			}
			else
			{
				CXMLMerger xmlMerge=new CXMLMerger();
				retValue=xmlMerge.mergeFiles(args[0],args[1],args[2]) == 1 ? 0 : 1;
			}
			return retValue;
		}

		public CXMLMerger()
		{
			
		}

		public int mergeFiles(string pOriginalFileName,string pUpdateFileName,string pDestinationFileName)
		{
			//This is to allow calls between tree or original versions if one of them does not exist
			try
			{
				// If only one input file exists it stands in for the other, so the merge becomes a
				// plain copy of that file.
				if (!File.Exists(pOriginalFileName)&&File.Exists(pUpdateFileName))
				{
					pOriginalFileName=pUpdateFileName;
				}

				if (File.Exists(pOriginalFileName)&&!File.Exists(pUpdateFileName))
				{
					pUpdateFileName=pOriginalFileName;
				}

				//Load the update
				XmlDocument xDocUpdate=new XmlDocument();
				xDocUpdate.Load(pUpdateFileName);

				//load the original
				XmlDocument xDocOri=new XmlDocument();
				xDocOri.Load(pOriginalFileName);

				//Merge the files
				XmlDocument xDocNew=mergeSets(xDocOri,xDocUpdate);

				XmlTextWriter xtw = new XmlTextWriter(pDestinationFileName, System.Text.Encoding.UTF8); 
				try
				{
					xtw.Formatting = Formatting.Indented; 
					xDocNew.WriteTo(xtw);
				}
				finally
				{
					xtw.Close();
				}
			}
			catch (Exception e)
			{
				Console.Out.WriteLine("Fatal error merging xml files" + Environment.NewLine + e.Message);
				// Any failure returns 0 and success returns 1.
				return 0;
			}
			return 1;
		}

		public XmlDocument mergeSets(XmlDocument pOriginalDoc,XmlDocument pUpdateDoc)
		{

			XmlDocument documentMerge;

			// Works on a clone so the loaded original document is left untouched.
			documentMerge=(XmlDocument)pOriginalDoc.Clone();

			XmlNode updateNode=pUpdateDoc.SelectSingleNode("descendant::ApplicationConfig");
			XmlNodeList updateSections=updateNode.ChildNodes;

			XmlNode mergeRoot=documentMerge.SelectSingleNode("descendant::ApplicationConfig");

			foreach (XmlNode xn in updateSections)
			{
				Console.Out.WriteLine(xn.Name);
				// Matched by tag name anywhere in the merged document, not only among direct
				// children, so an update section is skipped if any element of that name already
				// exists at any depth. Comments and other non-element nodes are not sections.
				if (xn.NodeType == XmlNodeType.Element && documentMerge.GetElementsByTagName(xn.Name).Count==0)
				{
					//for that nodes				
					XmlNode newNode = documentMerge.ImportNode(xn, true);
					//the appender
					mergeRoot.InsertAfter(newNode,mergeRoot.LastChild);
				}
			}
			return documentMerge;
		}
	}
}

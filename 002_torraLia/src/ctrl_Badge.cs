using System;
using System.Collections;
using System.IO;
using System.Xml; 
using System.Xml.Serialization;

namespace torraLia
{
	[Serializable()]
	public class Element
	{
		/// <summary>
		/// Every element type writes its position as &lt;x&gt; and &lt;y&gt;, since these fields
		/// live in the base class.
		/// </summary>
		[XmlElement("x")]
		public int _xCoordinate;
		[XmlElement("y")]
		public int _yCoordinate;

		public Element(){}

		public Element(int pX, int pY)
		{
			_xCoordinate = pX;
			_yCoordinate = pY;
		}
	}

	[ Serializable()]
	public class TextElement : Element
	{
		/// <summary>
		/// TextElement and InputElement share the fontname, fontsize and fontcolor element names
		/// but differ in their text element name.
		/// </summary>
		[XmlElement("textvalue")]
		public string _text;
		[XmlElement("fontname")]
		public string _fontname;
		[XmlElement("fontsize")]
		public int _fontsize;
		[XmlElement("fontcolor")]
		public string _fontcolor;

		public TextElement(){}

		public TextElement(int pX, int pY, string pText, string pFontname, int pFontsize, string pFontColor)
		{
			_text = pText;
			_xCoordinate = pX;
			_yCoordinate = pY;
			_fontname = pFontname;
			_fontsize = pFontsize;
			_fontcolor = pFontColor;
		}
	}



	[ Serializable()]
	public class InputElement : Element
	{
		[XmlElement("inputname")]
		public string _text;
		[XmlElement("maxcharacters")]
		public int _maxchar;
		[XmlElement("fontname")]
		public string _fontname;
		[XmlElement("fontsize")]
		public int _fontsize;
		[XmlElement("fontcolor")]
		public string _fontColor;

		public InputElement(){}

		public InputElement(int pX, int pY, string pText, int pMaxChar, string pFontname, int pFontsize, string pColor)
		{
			_text = pText;
			_xCoordinate = pX;
			_yCoordinate = pY;
			_maxchar = pMaxChar;
			_fontname = pFontname;
			_fontsize = pFontsize;
			_fontColor = pColor;
		}
	}

	[ Serializable()]
	public class RulerElement : Element
	{
		/// <summary>
		/// The XML element name must match the spelling used in existing layout files.
		/// </summary>
		[XmlElement("lenght")]
		public int _lenght;

		public RulerElement(){}

		public RulerElement(int pX, int pY, int pLenght)
		{
			_lenght = pLenght;
			_xCoordinate = pX;
			_yCoordinate = pY;
		}
	}



	[ Serializable()]
		public class ImageElement : Element
	{
		[XmlElement("path")]
		public string _path;
		[XmlElement("height")]
		public int _height;
		[XmlElement("width")]
		public int _width;

		public ImageElement(){}

		public ImageElement(int pX, int pY, int pWidth, int pHeight, string pPath)
		{
			_xCoordinate = pX;
			_yCoordinate = pY;
			_path = pPath;
			_height = pHeight;
			_width = pWidth;
		}
	}

	[ Serializable()]
		public class BarcodeElement : Element
	{
		[XmlElement("shrink")]
		public int _shrink;
		[XmlElement("angle")]
		public int _angle;
		[XmlElement("height")]
		public int _height;
		[XmlElement("dpi")]
		public int _dpi;

		public BarcodeElement(){}

		public BarcodeElement(int pX, int pY, string pText, int pShrink, int pAngle, int pHeight, int dpi)
		{
			_xCoordinate = pX;
			_yCoordinate = pY;
			_shrink = pShrink;
			_angle = pAngle;
			_height = pHeight;
			_dpi = dpi;
		}
	}

	/// <summary>
	/// Each XmlInclude lets the serializer accept that subclass inside the Element-typed array;
	/// without it, deserializing a file that contains that element type fails.
	/// </summary>
	[XmlInclude(typeof(TextElement))]
	[XmlRoot("ElementCollection")]
	[XmlInclude(typeof(BarcodeElement))]
	[XmlInclude(typeof(InputElement))]
	[XmlInclude(typeof(RulerElement))]
	[XmlInclude(typeof(ImageElement))]
	public class Layout      
	{       
		private ArrayList _ElementList = new ArrayList();                 

		public Layout()   
		{
		}

		/// <summary> 
		/// The elements of the layout, in the order they were added.
		/// </summary>        
		
		[XmlArray( "Layout")]       
		[XmlArrayItem("element", typeof(Element))]
		public System.Collections.ArrayList ElementCollection
		{		
			get
			{
				return _ElementList;
			}		
			set
			{
				_ElementList = value;
			}
		}  

		/// <summary> 
		/// This Indexer can be used to accsess an entry in the list.       
		///<para>If the Entry wanted is a new Entry not previousely in the entry       
		/// list then the Entry will be appended to the end of the list. Ofcause also       
		/// if there is a Entry at the wanted index, it will be overwritten with the new Entry.       
		///</para> 
		/// </summary>  
		public Element this[int index]
		{ 
			get { return (Element) _ElementList[index]; }
			set 
			{ 
				// Any index past the end appends rather than placing at that index: with Count 2,
				// setting index 7 adds the element at position 2. A negative index makes the
				// ArrayList setter throw.
				if (index > (_ElementList.Count-1))
					_ElementList.Add(value);
				else
					_ElementList[index] = value;
			}
		}    

	}



	public class BadgeLayout
	{
		private ArrayList aLayoutList = new ArrayList();
		/// <summary>
		/// Maps a boxed long company id (0 for the default set) to a Hashtable from 0-based int
		/// layout index to Layout.
		/// </summary>
		private Hashtable aLayoutMap = new Hashtable();

		public BadgeLayout()
		{}

		public Layout getLayout(int pLayoutIndex, long pCompanyLayoutId)
		{
			// The key must be a boxed long, because Hashtable treats long 0 and int 0 as different
			// keys. If readConfiguration has not run, h is null and the next line throws.
			Hashtable h = (Hashtable) aLayoutMap[(long)0];
			
			// An index missing from the default set yields null, which is returned unless the
			// company set has that index.
			Layout l = (Layout) h[pLayoutIndex];
			if (aLayoutMap.ContainsKey(pCompanyLayoutId))
			{
				Hashtable ht = (Hashtable)aLayoutMap[pCompanyLayoutId];
				if ( ht.ContainsKey( pLayoutIndex) )
				{
					return (Layout)ht[pLayoutIndex];
				}
			}
			return l;
		}

		public Hashtable readBadgeLayouts(string pPath)
		{
			Hashtable layouts = new Hashtable();

			bool validLicence = false;

			// Files badge_1 to badge_5 land under keys 0 to 4; missing files are skipped, so a set
			// can have gaps.
			for (int i = 1; i <= 5; i++)
			{
				try
				{
					Layout myBadgeLayout = new Layout();
					XmlSerializer mySerializer = new XmlSerializer(typeof(Layout));

					if (File.Exists ( pPath + "\\badge_" + i + ".xml"))
					{
						// To read the file, create a FileStream.
						TextReader myFileStream = new StreamReader(pPath + "\\badge_" + i + ".xml");
						try
						{
							// Call the Deserialize method and cast to the object type.
							myBadgeLayout = (Layout) mySerializer.Deserialize(myFileStream);
						}
						finally
						{
							myFileStream.Close();
						}

						layouts.Add(i-1, myBadgeLayout);

						foreach (Element ele in myBadgeLayout.ElementCollection)
						{
							if ( ele.GetType().Name ==  "TextElement")
							{
								TextElement t = (TextElement) ele;
								if (t._text == "Registrations by www.guest-registration.example(c)")
								{
									// The flag is never reset within a folder, so once one file
									// has the text, later files in that folder pass even without
									// it.
									validLicence = true;
								}
							}
						}

                        if (!validLicence)
                        {
                            if (ConfigurationController.license.IsUnregistered || ConfigurationController.license.IsFree)
                            {
                                throw new Exception("Not valid demo labels - demo labels must include copyright information - please contact talleRel for further information");
                            }
                        }
                    }
				}
 
				catch (Exception e)
				{
					// Any failure, including a parse error or the license check, aborts the whole
					// folder under this message.
					throw new Exception("Could not locate badge_" + i 
						+ ".xml in folder : " + Environment.NewLine + Environment.NewLine+ " [" + e.Message + "]" );
				}
			}

			return layouts;

			
		}


		public void readConfiguration()
		{
			ArrayList alist = new ArrayList();

            // Prefers the shared application-data folder and falls back to the current directory
            // when that folder is absent.
            string dataFolder = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\talleRel Visitor";
            if (!Directory.Exists(dataFolder))
            {
                dataFolder = Environment.CurrentDirectory;
            }

			//product default layout
			Hashtable h = readBadgeLayouts(dataFolder );
			// Exceptions from the default set are not caught here, and calling readConfiguration a
			// second time throws because key 0 already exists.
			aLayoutMap.Add( (long)0 , h);
	

			// Customer customized layout
			string[] dirs = Directory.GetDirectories( dataFolder );
			System.Collections.IEnumerator myEnumerator = dirs.GetEnumerator();

			while (myEnumerator.MoveNext())
			{
				string dir = (string)myEnumerator.Current;

				if (dir.IndexOf("company_") > -1)
				{
					try
					{
						// The id is the text after the last underscore, so a folder named
						// company_12 yields 12.
						string companyIdText = dir.Substring(dir.LastIndexOf("_") + 1);

						// A non-numeric id, one outside the int range, a repeated id or a bad
						// layout throws, and that folder is skipped with a log line.
						Int64 companyLayoutId = Convert.ToInt32(companyIdText);
						Hashtable ht = readBadgeLayouts(dir);

						aLayoutMap.Add(  companyLayoutId , ht );
					}
					catch (Exception e)
					{
						evmeRo.CLogger.error("Badge layouts in " + dir + " skipped: " + e.Message);
					}
				}
			}
		}

	}
}

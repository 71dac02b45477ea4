/*
 * Checks the XML merger both as a library call and as a program entry point, on temporary files.
 */
using System.IO;
using System.Xml;
using XMLMerger;
using Xunit;

namespace Tests
{
	public class XMLMergerTests
	{
		private static int main(params string[] pArgs)
		{
			// Main is private and static; the argument array is wrapped in an object array so that
			// it reaches Main as its single string[] parameter.
			return (int)typeof(CXMLMerger).GetMethod("Main", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).Invoke(null, new object[] { pArgs });
		}

		[Fact]
		public void MergeAddsTheUpdateSectionsTheOriginalLacksAndKeepsItsOwn()
		{
			string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
			Directory.CreateDirectory(dir);
			string ori = Path.Combine(dir, "old.xml"), upd = Path.Combine(dir, "new.xml"), dest = Path.Combine(dir, "out.xml");
			File.WriteAllText(ori, "<ApplicationConfig><Printer>Mine</Printer></ApplicationConfig>");
			File.WriteAllText(upd, "<ApplicationConfig><Printer>Theirs</Printer><Language>EN</Language></ApplicationConfig>");

			// mergeFiles returns 1 on success and 0 on failure, the opposite of Main's exit codes.
			Assert.Equal(1, new CXMLMerger().mergeFiles(ori, upd, dest));
			// The program exits with 0 after a merge and 1 after a failure.
			Assert.Equal(0, main(ori, upd, dest));
			// A missing update file and a missing output folder make Main return 1.
			Assert.Equal(1, main(ori, Path.Combine(dir, "none"), Path.Combine(dir, "none", "out.xml")));

			XmlDocument merged = new XmlDocument();
			merged.Load(dest);
			// The original's Printer wins over the update's, the missing Language is added, and no
			// element is duplicated.
			Assert.Equal("Mine", merged.SelectSingleNode("/ApplicationConfig/Printer").InnerText);
			Assert.Equal("EN", merged.SelectSingleNode("/ApplicationConfig/Language").InnerText);
			Assert.Equal(2, merged.DocumentElement.ChildNodes.Count);
		}

		[Fact]
		public void MergeFailsOnAFileThatIsNotXml()
		{
			string bad = Path.GetTempFileName();
			File.WriteAllText(bad, "not xml");
			// Text that isn't XML makes mergeFiles return 0.
			Assert.Equal(0, new CXMLMerger().mergeFiles(bad, bad, bad + ".out"));
		}
	}
}

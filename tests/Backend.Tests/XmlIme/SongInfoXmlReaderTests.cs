/*
 * Reads a song description from XML and checks the title, the single hook and the filename. It
 * also checks that Length is cut from the stored 200000 to LogicalEnd minus LogicalStart, 180000 −
 * 2000 = 178000.
 */
using System.IO;
using BelveTro.XmlIme;
using Xunit;

namespace Backend.Tests.XmlIme
{
    public class SongInfoXmlReaderTests
    {
        [Fact]
        public void ReadsImeXmlAndCutsLengthToLogicalEnd()
        {
            using (var dir = new TempDir())
            {
                var xml = dir.File("song.ime.xml");
                File.WriteAllText(xml,
                    "<?xml version=\"1.0\"?><SongInfo ID=\"3\"><Title>Naslov</Title><Author>Autor</Author>" +
                    "<Filename>D:\\old\\song.mp3</Filename>" +
                    "<LogicalStart><Duration>2000</Duration></LogicalStart><LogicalEnd><Duration>180000</Duration></LogicalEnd>" +
                    "<Length><Duration>200000</Duration></Length>" +
                    "<Hooks><Hook><Name>h1</Name><CueInMs>1000</CueInMs></Hook></Hooks></SongInfo>");

                var info = new SongInfoXmlReader().ReadFromFile(xml);
                Assert.Equal("Naslov", info.Title);
                Assert.Equal(178000, info.Length.Duration);
                // The filename ends in "song", so the .mp3 extension is not at its end.
                Assert.EndsWith("song", info.Filename);
                Assert.Equal(1000, Assert.Single(info.Hooks).CueInMs);
            }
        }
    }
}

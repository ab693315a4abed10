/*
 * Checks the image lists that choose pictures for the Speex and Andrea switch states. Both are
 * singletons whose bAllInOneMode is shared across tests, so each test sets it back to false at the
 * end. The second test walks all 32 combinations of the five flags in both modes and checks that
 * every returned pack URI maps to a file under the RalvoNia.HP folder.
 */
using System.IO;
using System.Linq;
using RalvoNia;
using RalvoNia.HP;
using Xunit;

namespace RalvoNia.Tests
{
    /// <summary>
    /// The parts of the HP skin that load without WPF.
    /// </summary>
    public class SkinTests
    {
        [Fact]
        public void SpeexAndAndreaPicturesFollowTheSwitches()
        {
            SpeexImageList speex = SpeexImageList.Instance;
            // The mode is set explicitly because the singleton may still hold another test's
            // setting.
            speex.bAllInOneMode = false;
            Assert.Equal("pack://application:,,,/PRIVEVEX;Component/Images/speex/speex_1_0_L.png", speex.GetImageUri(true, false, true, true, false));
            // The light/aggressive choice counts only while beam forming is on.
            Assert.Equal(speex.GetImageUri(false, true, false, false, false), speex.GetImageUri(false, true, false, true, false));
            Assert.EndsWith("/speex/speex_0_1_A.png", speex.GetImageUri(false, true, true, false, false));
            Assert.EndsWith("/speex/speex_defused.png", speex.GetImageUri(true, true, true, true, true));
            Assert.EndsWith("/speex/speex_farfield_on.png", speex.GetImageUri(true));

            AndreaImageList andrea = AndreaImageList.Instance;
            andrea.bAllInOneMode = true;
            Assert.Equal("pack://application:,,,/PRIVEVEX;Component/Images/andrea/AllInOne/andrea_0_0_0.png", andrea.GetImageUri(false, false, false, false, false));
            andrea.bAllInOneMode = false;
        }

        [Fact]
        public void EveryPictureTheListsNameIsThere()
        {
            // The path goes two levels up from the test assembly's folder and then into
            // RalvoNia.HP, so it depends on where the build puts the assembly.
            string images = Path.Combine(Path.GetDirectoryName(typeof(SkinTests).Assembly.Location), "..", "..", "RalvoNia.HP");
            foreach (bool allInOne in new[] { false, true })
            {
                SpeexImageList.Instance.bAllInOneMode = allInOne;
                AndreaImageList.Instance.bAllInOneMode = allInOne;
                foreach (int state in Enumerable.Range(0, 32))
                {
                    // Bit i of state becomes flag i. For example, state 5 (binary 00101) gives
                    // true, false, true, false, false.
                    bool[] s = Enumerable.Range(0, 5).Select(bit => (state & (1 << bit)) != 0).ToArray();
                    foreach (string uri in new[] { SpeexImageList.Instance.GetImageUri(s[0], s[1], s[2], s[3], s[4]), AndreaImageList.Instance.GetImageUri(s[0], s[1], s[2], s[3], s[4]), SpeexImageList.Instance.GetImageUri(s[0]) })
                        Assert.True(File.Exists(Path.Combine(images, uri.Substring(uri.IndexOf("Component/") + 10))), uri);
                }
            }
            SpeexImageList.Instance.bAllInOneMode = false;
            AndreaImageList.Instance.bAllInOneMode = false;
        }
    }
}

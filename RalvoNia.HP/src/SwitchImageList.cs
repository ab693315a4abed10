using System;
using System.Windows.Media.Imaging;

namespace RalvoNia.HP
{
    /// <summary>
    /// The illustrations of a recording effects page, one per state of its switches: noise
    /// reduction, echo cancelling and beam forming (off, light or aggressive), or the defused
    /// picture when the effect is not there. The all-in-one set replaces the whole set on
    /// all-in-one machines.
    /// </summary>
    public abstract class SwitchImageList
    {
        private readonly string prefix;

        protected SwitchImageList(string prefix)
        {
            this.prefix = prefix;
        }

        public bool bAllInOneMode { get; set; }

        protected string Folder
        {
            get { return "pack://application:,,,/PRIVEVEX;Component/Images/" + prefix + "/" + (bAllInOneMode ? "AllInOne/" : ""); }
        }

        /// <summary>
        /// The pack URI of the picture for these switch states. The light/aggressive choice only
        /// counts while beam forming is on.
        /// </summary>
        public string GetImageUri(bool noiseReduction, bool echoCancelling, bool beamForming, bool lightBeam, bool defused)
        {
            if (defused)
                return Folder + prefix + "_defused.png";
            string beam = beamForming ? (lightBeam ? "L" : "A") : "0";
            return Folder + string.Format("{0}_{1}_{2}_{3}.png", prefix, noiseReduction ? 1 : 0, echoCancelling ? 1 : 0, beam);
        }

        public BitmapImage GetBitmapImage(bool noiseReduction, bool echoCancelling, bool beamForming, bool lightBeam, bool defused)
        {
            return new BitmapImage(new Uri(GetImageUri(noiseReduction, echoCancelling, beamForming, lightBeam, defused)));
        }
    }

    public class SpeexImageList : SwitchImageList
    {
        private static SpeexImageList instance = new SpeexImageList();

        private SpeexImageList() : base("speex")
        {
        }

        public static SpeexImageList Instance
        {
            get { return instance; }
        }

        /// <summary>
        /// The pack URI of the far-field picture, on or off.
        /// </summary>
        public string GetImageUri(bool farField)
        {
            return Folder + (farField ? "speex_farfield_on.png" : "speex_farfield_off.png");
        }

        public BitmapImage GetBitmapImage(bool farField)
        {
            return new BitmapImage(new Uri(GetImageUri(farField)));
        }
    }

    public class AndreaImageList : SwitchImageList
    {
        private static AndreaImageList instance = new AndreaImageList();

        private AndreaImageList() : base("andrea")
        {
        }

        public static AndreaImageList Instance
        {
            get { return instance; }
        }
    }
}

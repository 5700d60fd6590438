/*
 * Models menu entries read from XML, adding image sources for display. ReadMBDataSourceItem parses
 * the XML text once in its constructor and maps each Game element to an MBDataSourceItem. The
 * resulting list can be replaced only by that class. MBDataSourceItemExtended adds music, book and
 * price icons loaded from embedded resources, and leaves ImageData for callers to set.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Xml.Linq;
using Xamarin.Forms;

namespace Bridenex.MBoss
{
    public class MBDataSourceItem
    {
        public string Title { get; set; }

        public string FileName { get; set; }

        public string FreeFileName { get; set; }

        public string TextFileName { get; set; }

        public string ImageMusicPath { get; set; }

        public bool IsMusic { get; set; }

        public bool IsText { get; set; }

        public bool IsArtist { get; set; }

        public bool IsBuyMusic { get; set; }
    }

    public class MBDataSourceItemExtended : MBDataSourceItem
    {
        public ImageSource ImageData { get; set; }

        public ImageSource ImageMusic { get; set; }

        public ImageSource ImageText { get; set; }

        public ImageSource ImageBuy { get; set; }

        /// <summary>
        /// isBuyMusic only picks dollar.png or dollar-free.png; the inherited IsBuyMusic stays
        /// false unless assigned.
        /// </summary>
        public MBDataSourceItemExtended(bool isBuyMusic)
        {
            ImageMusic = ImageSource.FromResource("Bridenex.MBoss.Images.Mainmusic.png");
            ImageText = ImageSource.FromResource("Bridenex.MBoss.Images.Mainbook.png");
            if (isBuyMusic)
                ImageBuy = ImageSource.FromResource("Bridenex.MBoss.Images.dollar.png");
            else
                ImageBuy = ImageSource.FromResource("Bridenex.MBoss.Images.dollar-free.png");
        }
    }

    public class ReadMBDataSourceItem
    {
        public List<MBDataSourceItem> Data { get; private set; }

        /// <summary>
        /// filedata is XML text, not a path; Parse throws on empty or malformed text.
        /// </summary>
        public ReadMBDataSourceItem(string filedata)
        {
            // Game elements are matched at any depth. A missing child makes Element return null,
            // so reading Value throws. A flag is true only for the exact text "1", so "true" gives
            // false.
            Data = XDocument.Parse(filedata).Descendants("Game").Select(one => new MBDataSourceItem
            {
                Title = one.Element("Title").Value,
                FileName = one.Element("FileName").Value,
                FreeFileName = one.Element("FreeFileName").Value,
                TextFileName = one.Element("TextFileName").Value,
                ImageMusicPath = one.Element("ImageMusicPath").Value,
                IsArtist = one.Element("IsArtist").Value == "1",
                IsBuyMusic = one.Element("IsBuyMusic").Value == "1",
                IsMusic = one.Element("IsMusic").Value == "1",
                IsText = one.Element("IsText").Value == "1",
            }).ToList();
        }
    }
}

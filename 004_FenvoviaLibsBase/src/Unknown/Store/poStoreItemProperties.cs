/*
 * Serializable base data for a store item, which poStoreItemInfo copies field by field in both
 * directions. AppendNewRating keeps per-star vote counts in Ratings and recomputes Rating from
 * them. Snapshot holds a 64x64 PNG made from an image by GetSnapshotData.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace Fenvovia.Libs.Base.Store
{
    /// <summary>
    /// Base class for Store Items
    /// </summary>
    [System.Serializable()]
    public class poStoreItemProperties
    {
        public string ID { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
        public string Category { get; set; }
        /// <summary>
        /// Nullable flag that starts as true on new instances.
        /// </summary>
        public bool? Active { get; set; } = true;

        public DateTime? UploadDate { get; set; }
        public DateTime? ExpireDate { get; set; }

        public string Publisher { get; set; }
        public string PublisherApiKey { get; set; }

        public string Version { get; set; }
        public string ApplVersionFrom { get; set; }
        public string ApplVersionTo { get; set; }
        
        public byte[] Snapshot { get; set; }
        
        /// <summary>
        /// key=Star, value=Counter
        /// </summary>
        public Dictionary<short, int> Ratings { get; set; }
        public decimal Rating { get; set; } = 0;

        public poStoreItemProperties()
        { }

        /// <summary>
        /// Adds one vote for the given star and recomputes Rating as the weighted mean of all
        /// counts.
        /// </summary>
        public void AppendNewRating(short newRating)
        {
            // Votes outside 1 to 5 are ignored, leaving Ratings and Rating unchanged.
            if (newRating < 1 || newRating > 5)
                return;

            // Ratings is null after default construction, so it is created on first use.
            if (Ratings == null)
                Ratings = new Dictionary<short, int>();

            if (Ratings.ContainsKey(newRating))
                Ratings[newRating] = Ratings[newRating] + 1;
            else
                Ratings.Add(newRating, 1);

            // sum is decimal, so the division below is not integer division; e.g. counts {5:2,
            // 3:1} give sum 13, c 3, and 13/3 rounds to 4.3.
            decimal sum = 0;
            int c = Ratings.Values.Sum();
            foreach (KeyValuePair<short, int> sr in Ratings) 
                sum += sr.Key * sr.Value;
            // Midpoints round away from zero, so 4.25 becomes 4.3 and not 4.2.
            Rating = Math.Round(sum / c, 1, MidpointRounding.AwayFromZero);
        }

        /// <summary>
        /// Update image in Snapshot as byte[]
        /// </summary>
        /// <param name="img"></param>
        public void UpdateShanpshot(System.Drawing.Image img)
        {
            Snapshot = GetSnapshotData(img);
        }

        /// <summary>
        /// Returns null for a null image; otherwise the image is stretched to 64x64, without
        /// keeping its aspect ratio, and encoded as PNG.
        /// </summary>
        public static byte[] GetSnapshotData(System.Drawing.Image img)
        {
            byte[] imgData = null;

            if (img == null)
                return imgData;

            var width = 64;
            var height = 64;
            Bitmap bmr = new Bitmap(width, height);

            using (var gr = Graphics.FromImage(bmr))
            {
                gr.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
                gr.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                gr.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;

                gr.DrawImage(img, new Rectangle(0, 0, width, height));
            }

            using (System.IO.MemoryStream ms = new System.IO.MemoryStream())
            {
                // The bytes are copied out with ToArray before the stream is disposed.
                bmr.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
                imgData = ms.ToArray();
            }

            return imgData;
        }
    }
}

using System;
using Fenvovia.Libs.Base.Interfaces;
using System.Linq;
using System.Collections.Generic;

namespace Fenvovia.Libs.Base.Store
{
    /// <summary>
    /// Represent the Info of StoreItem
    /// Every Item in ProductStore must implements this Class
    /// </summary>
    [System.Serializable()]
    public class poStoreItemInfo : poStoreItemProperties
    {
        public string Guid { get; set; }
        
        /// <summary>
        /// eg: de-de, en-En, etc.
        /// </summary>
        public string Locale { get; set; }
        public short ProductId { get; set; }
        public string SerialNumber { get; set; }
        public int Revision { get; set; }

        public poStoreItemInfo()
        {
        }
        
        /// <summary>
        /// Construct class from poStoreItemProperties
        /// </summary>
        /// <param name="guid"></param>
        /// <param name="locale"></param>
        /// <param name="productID"></param>
        /// <param name="serialNumber"></param>
        /// <param name="revision"></param>
        /// <param name="item"></param>
        public poStoreItemInfo(string guid, string locale, short productID, string serialNumber, int revision, poStoreItemProperties item) : this()
        {
            Guid = guid;
            Locale = locale;
            ProductId = productID;
            SerialNumber = serialNumber;
            Revision = revision;

            ID = item.ID;
            Title = item.Title;
            Description = item.Description;
            Category = item.Category;
            UploadDate = item.UploadDate;
            ExpireDate = item.ExpireDate;
            Publisher = item.Publisher;
            PublisherApiKey = item.PublisherApiKey;
            Version = item.Version;
            ApplVersionFrom = item.ApplVersionFrom;
            ApplVersionTo = item.ApplVersionTo;
            Snapshot = item.Snapshot;
            Ratings = item.Ratings;
            Rating = item.Rating;
        }

        public poStoreItemInfo(Interfaces.IpoAppContext appContext) : this()
        {
            Guid = poSys.SequentialGuid();
            short prodUuid = 0;
            if (short.TryParse(appContext.SchemaApplication.ProductID, out prodUuid))
                ProductId = prodUuid;
            Revision = 0;
        }
        
        /// <summary>
        /// Get the current StoreItem as poStoreItemProperties
        /// </summary>
        /// <returns></returns>
        public poStoreItemProperties GetItemProperties()
        {
            return new poStoreItemProperties() {
                ID = ID,
                Title = Title,
                Description = Description,
                Category = Category,
                UploadDate = UploadDate,
                ExpireDate = ExpireDate,
                Publisher = Publisher,
                PublisherApiKey = PublisherApiKey,
                Version = Version,
                ApplVersionFrom = ApplVersionFrom,
                ApplVersionTo = ApplVersionTo,
                Snapshot = Snapshot,
                Ratings = Ratings,
                Rating = Rating
            };
        }
    }

    public class poUploadStoreItemInfo
    {
        public string ID { get; set; }

        public string Title { get; set; }
        
        public System.Drawing.Image Shanpshot { get; set; }
        
        public byte[] FileData { get; set; }
    }

    /// <summary>
    /// Used to send data within RPC call on StoreItemlist 
    /// </summary>
    [System.Serializable()]
    public class poStoreItemListResponse
    {
        /// <summary>
        /// Description of data - eg: Tags used
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// StoreItem LIst
        /// </summary>
        public List<poStoreItemKeys> Items { get; set; }
    }

    /// <summary>
    /// Represent the RPC call Base Data for request a StoreItemList
    /// </summary>
    [System.Serializable()]
    public class poStoreItemRequest
    {
        /// <summary>
        /// Token ID from Client
        /// </summary>
        public string Token { get; set; }

        /// <summary>
        /// Keys for StoreItem
        /// </summary>
        public poStoreItemKeys ItemKeys { get; set; }
    }
}

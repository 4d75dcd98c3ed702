/*
 * Describes one shop entry for System.Text.Json, with categories as integer ids and the date as an
 * integer.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace TestKnit.ViewModels
{
    public class ShopViewModel
    {
        public string Name { get; set; }
        public string Description { get; set; }
        public List<int> Categories { get; set; }
        public int DateAdded { get; set; }
        public string ImageName { get; set; }
        public string ShopUrl { get; set; }

        /// <summary>
        /// Derived from the constant path plus ImageName and kept out of JSON; a null ImageName
        /// yields just the path.
        /// </summary>
        [JsonIgnore]
        public string ImageUrl => Constants.EtsyShopImagesPath + ImageName;
    }
}

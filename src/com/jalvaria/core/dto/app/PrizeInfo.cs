/*
 * Display data of a prize: name, company, hint and two image URLs, all held as strings.
 */
namespace com.jalvaria.core.dto.app
{
    public class PrizeInfo
    {
        public string name { get; set; }
        public string company { get; set; }
        public string hint { get; set; }
        public string imageUrl { get; set; }
        public string previewImageUrl { get; set; }
    }
}

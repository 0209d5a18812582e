/*
 * Data-only entity for a customer company holding its name, one main banner and a list of further
 * banners.
 */
using System.Collections.Generic;

namespace com.jalvaria.core.entities.principal.customer
{
    public class Company : AbstractEntity
    {
        public Company()
        {
        }

        public Banner mainBanner { get; set; }

        public string name { get; set; }

        public List<Banner> banners { get; set; }
    }
}

/*
 * Couples a product update with its product. The constructor rejects null arguments and copies the
 * update's values into this instance through CopyTo; CurrentVersion is left for the caller to set.
 */
namespace ZaltaVex.Herald.v5
{
    using System;
    using System.Collections.Generic;

    public class RetrievedProductUpdate : ProductUpdate
    {
        public IProduct Product { get; set; }

        public Version CurrentVersion { get; set; }

        public RetrievedProductUpdate(IProductUpdate update, IProduct product)
        {
            if (update == null)
                throw new ArgumentNullException("update");

            if (product == null)
                throw new ArgumentNullException("product");

            update.CopyTo(this);
            this.Product = product;
        }
    }
}

// Stand-in for the app store: every product answers unpaid unless a test sets hasReceipt.
using System.Collections.Generic;

namespace xLib
{
    public class MnProduct : Singleton<MnProduct>
    {
        public bool isInit = true;
        Dictionary<string, Product> products = new Dictionary<string, Product>();

        public Product GetProduct(string id)
        {
            products.TryAdd(id, new Product());
            return products[id];
        }

        public class Product
        {
            public bool hasReceipt;
        }
    }
}

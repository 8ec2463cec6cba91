// Stand-in for Unity IAP's products: each configured product is on sale at a fixed placeholder price.
namespace UnityEngine.Purchasing {
	public class Product {
		public ProductDefinition definition { get; private set; }
		public ProductMetadata metadata { get; private set; }
		/// <summary>
		/// Always true; Unity IAP asks the store.
		/// </summary>
		public bool availableToPurchase { get { return true; } }

		internal Product(string id) {
			definition = new ProductDefinition(id);
			metadata = new ProductMetadata();
		}
	}

	public class ProductDefinition {
		public string id { get; private set; }
		public string storeSpecificId { get; private set; }

		internal ProductDefinition(string id) {
			this.id = id;
			storeSpecificId = id;
		}
	}

	public class ProductMetadata {
		/// <summary>
		/// Fixed here; Unity IAP gives the store's price.
		/// </summary>
		public string localizedPriceString { get { return "$0.99"; } }
	}

	public class ProductCollection {
		public Product[] all { get; private set; }

		internal ProductCollection(Product[] all) {
			this.all = all;
		}

		public Product WithID(string id) {
			foreach (Product product in all)
				if (product.definition.id == id) return product;
			return null;
		}
	}
}

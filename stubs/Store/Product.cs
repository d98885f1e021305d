// Stand-in for a product of the billing store behind ShopManager (no store here).
public class Product {
	public string id;
	readonly string _price;

	public Product(string id, string price) { this.id = id; _price = price; }

	public string getPrice() { return _price; }
}

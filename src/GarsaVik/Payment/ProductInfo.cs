/*
 * Keeps an in-memory product catalog inside a Unity singleton that persists across scenes. One
 * dictionary maps product id to ProductInfo, and a second maps an instance id back to a product
 * id. Every public method reaches the data through the static Instance property, so a call on any
 * ProductManager reads and writes the singleton's dictionaries. AddPackage replaces an entry with
 * the same id. UpdatePackage and UpdateProduct merge non-null fields into the stored object.
 * RemovePackage also destroys the scene object named by the product's instance id. ProductInfo is
 * the plain, string-only record stored as each catalog value.
 */
using UnityEngine;
using System.Collections.Generic;
using SimpleJSON;

namespace GarsaVik.Payment
{
    public class ProductManager : MonoBehaviour
    {
        /// <summary>
        /// Assigned only by the Instance getter, on first access.
        /// </summary>
        private static ProductManager instance = null;
        private Dictionary<string, ProductInfo> products = new Dictionary<string, ProductInfo>();
        /// <summary>
        /// Reverse index from instance id to product id, filled by SetInstanceIdToPackage.
        /// </summary>
        private Dictionary<string, string> productInstances = new Dictionary<string, string>();
	   
		public static ProductManager Instance 
		{
			get 
			{
				// Builds a GameObject named "PackageManager" holding this component, and
				// DontDestroyOnLoad keeps it across scene loads. Unity's overloaded == also
				// reports a destroyed component as null, so after DeInitPackageManager this branch
				// builds a fresh, empty manager.
				if (instance == null) {
						GameObject obj = new GameObject("PackageManager");
						instance = obj.AddComponent(typeof(ProductManager)) as ProductManager;
						DontDestroyOnLoad(instance.gameObject);
				}
				if(instance.products == null){
					instance.InitPackages();
				}
				if(instance.productInstances == null){
					instance.InitPackageInstances();
				}
				return instance;
			}
		}

		public static void DeInitPackageManager(){
			// The lookup is by name, so this destroys whatever object carries the name the
			// Instance getter gives, and both dictionaries go with it.
			GameObject pkgmgr = GameObject.Find("PackageManager");
			if(pkgmgr != null){
				DestroyImmediate(pkgmgr);
			}
		}

		private void InitPackages(){
			// Swaps in a new empty dictionary rather than clearing the old one. Any KeyCollection
			// returned earlier by GetAllPackageKeys therefore still views the old entries.
			Instance.products = new Dictionary<string, ProductInfo>();
		}

		private void InitPackageInstances(){
			Instance.productInstances = new Dictionary<string, string>();
		}

		/// <summary>
		/// A null, empty or unknown id all return null.
		/// </summary>
		public ProductInfo GetPackage(string productId){
			if(productId != null && productId.Length>0){
				ProductInfo info = null;
				if(Instance.products.ContainsKey(productId)){
					if(Instance.products.TryGetValue(productId, out info)){
						return info;
					}
				}
			}
			return null;
		}

		public int GetProductCount(){
			if(Instance.products == null){
				return 0;
			}
			return Instance.products.Count;
		}

		/// <summary>
		/// Stamps instanceId onto the stored product, re-stores it, and records instanceId -&gt;
		/// packageId, replacing any earlier mapping for that same instanceId. An unknown packageId
		/// or an empty argument changes nothing.
		/// </summary>
		public bool SetInstanceIdToPackage(string packageId, string instanceId){
			if(packageId != null && packageId.Length >0 && instanceId != null && instanceId.Length>0){
				ProductInfo info = Instance.GetPackage(packageId);
				if(info != null){
					info.InstanceId = instanceId;
					Instance.AddPackage(info);
					if(Instance.productInstances.ContainsKey(instanceId)){
						Instance.productInstances.Remove(instanceId);
					}
					Instance.productInstances.Add(instanceId, packageId);
				}
			}
			return false;
		}

		/// <summary>
		/// A null, empty or unknown instance id yields null, because TryGetValue leaves pkgId null
		/// on a miss.
		/// </summary>
		public string GetPackageIdByInstanceId(string instanceId){
			string pkgId = null;
			if(instanceId != null && instanceId.Length > 0){
				if(Instance.productInstances.TryGetValue(instanceId, out pkgId)){
					return pkgId;
				}
			}
			return pkgId;
		}

		/// <summary>
		/// Two lookups, instance id -&gt; product id -&gt; ProductInfo; the result is null if
		/// either step misses.
		/// </summary>
		public ProductInfo GetPackageByInstanceId(string instanceId){
			string pkgId = null;
			ProductInfo pkg = null;
			if(instanceId != null && instanceId.Length > 0){
				if(Instance.productInstances.TryGetValue(instanceId, out pkgId)){
					if(Instance.products.TryGetValue(pkgId, out pkg)){
						return pkg;
					}
				}
			}
			return pkg;
		}

		/// <summary>
		/// Returns the live key view of the dictionary, or null (not an empty collection) when the
		/// catalog is empty.
		/// </summary>
		public Dictionary<string, ProductInfo>.KeyCollection GetAllPackageKeys(){
			if(Instance.products.Count > 0){
				return Instance.products.Keys;
			}
			return null;
		}

		/// <summary>
		/// Copies the keys into a SimpleJSON array. For example, products "a" and "b" give
		/// ["a","b"]. Returns null when the catalog is empty.
		/// </summary>
		public JSONNode GetAllPackageIdsAsJSONArray(){
			if(Instance.products.Count > 0){
				Dictionary<string, ProductInfo>.KeyCollection keys = Instance.GetAllPackageKeys();
				if(keys != null){
					JSONNode pkgNode = JSONNode.Parse("[]");
					foreach(string key in keys){
						pkgNode.Add(key);
					}
					return pkgNode;
				}
			}
			return null;
		}

		/// <summary>
		/// Returns products in dictionary enumeration order. An empty catalog gives null rather
		/// than an empty list.
		/// </summary>
		public List<ProductInfo> GetAllPackages(){
			if(Instance.products.Count > 0){
				Dictionary<string, ProductInfo>.KeyCollection keys = Instance.GetAllPackageKeys();
				if(keys != null){
					JSONNode pkgNode = JSONNode.Parse("[]");
					List<ProductInfo> pkgList = new List<ProductInfo>();
					foreach(string key in keys){
						pkgNode.Add(key);
						ProductInfo info = Instance.GetPackage(key);
						if(info != null){
							pkgList.Add(info);
						}
					}
					return pkgList;
				}
			}
			return null;
		}

		/// <summary>
		/// Stores the object itself under its ProductId, replacing any entry with that id. Removing
		/// first keeps Dictionary.Add from throwing on a duplicate key. A null product or a null or
		/// empty id is rejected with false.
		/// </summary>
		public bool AddPackage(ProductInfo product){
			if(product != null && product.ProductId != null && product.ProductId.Length > 0){
				if(Instance.products.ContainsKey(product.ProductId)){
					Instance.products.Remove(product.ProductId);
				}
				Instance.products.Add(product.ProductId, product);
				return true;
			}
			return false;
		}

		/// <summary>
		/// Builds a new ProductInfo with only the id and chip value set. A replaced entry therefore
		/// loses its other fields: a Title or Price set earlier becomes null.
		/// </summary>
		public bool AddPackage(string productId, string chips){
			if(productId != null && productId.Length>0){
				ProductInfo product = new ProductInfo();
				product.ProductId = productId;
				product.ChipValue = chips;
				if(Instance.products.ContainsKey(productId)){
					Instance.products.Remove(productId);
				}
				Instance.products.Add(productId, product);
				return true;
			}
			return false;
		}

		/// <summary>
		/// All four arguments must be non-empty; otherwise nothing is stored and false is returned.
		/// </summary>
		public bool AddPackage(string productId, string productDisplayName, string assert, string chips){
			if(productId != null && productId.Length > 0 
			   && productDisplayName != null && productDisplayName.Length >0 
			   && assert != null && assert.Length >0 
			   && chips != null && chips.Length > 0){
				ProductInfo product = new ProductInfo();
				product.ProductId = productId;
				product.DisplayName = productDisplayName;
				product.Assert = assert;
				product.ChipValue = chips;
				if(Instance.products.ContainsKey(productId)){
					Instance.products.Remove(productId);
				}
				Instance.products.Add(productId, product);
				return true;
			}
			return false;
		}

		/// <summary>
		/// Only non-null arguments overwrite, so null keeps the stored value while an empty string
		/// clears it. The stored object is changed in place, then re-added under the same id.
		/// </summary>
		public bool UpdatePackage(string productId, string title, string price, string chips, string description){
			if(productId != null && productId.Length>0){
				ProductInfo ppg = Instance.GetPackage(productId);
				if(ppg != null){
					if(title != null){
						ppg.Title = title;
					}
					if(price != null){
						ppg.Price = price;
					}
					if(chips != null){
						ppg.ChipValue = chips;
					}
					if(description != null){
						ppg.Description = description;
					}
					if(Instance.AddPackage(ppg)){
						return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Applies the same merge as UpdatePackage over more fields, copying from info onto the
		/// stored object. An id not already in the catalog returns false instead of being added.
		/// </summary>
		public bool UpdateProduct(ProductInfo info){
			if(info != null && info.ProductId != null){
				ProductInfo ppg = Instance.GetPackage(info.ProductId);
				if(ppg != null){
					if(info.Title != null){
						ppg.Title = info.Title;
					}
					if(info.Price != null){
						ppg.Price = info.Price;
					}
					if(info.ChipValue != null){
						ppg.ChipValue = info.ChipValue;
					}
					if(info.Description != null){
						ppg.Description = info.Description;
					}
					if(info.DisplayName != null){
						ppg.DisplayName = info.DisplayName;
					}
					if(info.Assert != null){
						ppg.Assert = info.Assert;
					}
					if(info.InstanceId != null){
						ppg.InstanceId = info.InstanceId;
					}
					if(info.CurrencyCode != null){
						ppg.CurrencyCode = info.CurrencyCode;
					}
					if(info.CurrencySymbol != null){
						ppg.CurrencySymbol = info.CurrencySymbol;
					}
					if(Instance.AddPackage(ppg)){
						return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Drops the product and, when it has an instance id, destroys the scene GameObject whose
		/// name equals that id.
		/// </summary>
		public bool RemovePackage(string productId){
			if(productId != null && productId.Length>0){
				ProductInfo ppg = Instance.GetPackage(productId);
				if(ppg != null){
					Instance.products.Remove(productId);
					if(ppg.InstanceId != null && ppg.InstanceId.Length>0){
						Instance.productInstances.Remove("PKG"+ppg.InstanceId);
						GameObject itemObject = GameObject.Find(ppg.InstanceId);
						if(itemObject != null){
							Destroy(itemObject);
						}
					}
					return true;
				}
			}
			return false;
		}

		public bool RemoveAllPackages(){
			JalvabexUtils.Log("called", JalvabexUtils.LogType.Normal);
			// Ids are copied into a JSON array first because RemovePackage changes the products
			// dictionary, which cannot happen while enumerating its own key collection.
			JSONNode nodes = Instance.GetAllPackageIdsAsJSONArray();
			if(nodes != null){
				for(int i = 0; i < nodes.Count; i++){
					Instance.RemovePackage(nodes[i]);
				}
			}
			// Fresh dictionaries afterwards discard anything the per-id removals left behind,
			// including every instance mapping.
			Instance.InitPackageInstances();
			Instance.InitPackages();
			return true;
		}

		public string GetPackageAmount(string productId){
			JalvabexUtils.Log("called", JalvabexUtils.LogType.Normal);
			if(productId != null && productId.Length >0){
				ProductInfo ppg = Instance.GetPackage(productId);
				if(ppg != null){
					// Price is returned as stored text, or null when it is unset or the id is
					// unknown.
					return ppg.Price == null?null:ppg.Price;
				}
			}
			return null;
		}
    }

    /// <summary>
    /// Plain mutable record. Every field is a string, including Price and ChipValue, so no number
    /// parsing happens here.
    /// </summary>
    public class ProductInfo
    {
        private string productId;
        public string ProductId
        {
            get { return this.productId; }
            set { this.productId = value; }
        }

        private string chipValue;
        public string ChipValue
        {
            get { return this.chipValue; }
            set { this.chipValue = value; }
        }

        private string title;
        public string Title
        {
            get { return this.title; }
            set { this.title = value; }
        }

        private string displayName;
        public string DisplayName
        {
            get { return this.displayName; }
            set { this.displayName = value; }
        }

        private string description;
        public string Description
        {
            get { return this.description; }
            set { this.description = value; }
        }

        private string price;
        public string Price
        {
            get { return this.price; }
            set { this.price = value; }
        }

        private string assert;
        public string Assert
        {
            get { return this.assert; }
            set { this.assert = value; }
        }

        private string instanceId;
        public string InstanceId
        {
            get { return this.instanceId; }
            set { this.instanceId = value; }
        }


        private string cc;
        public string CurrencyCode
        {
            get { return this.cc; }
            set { this.cc = value; }
        }


        private string cs;
        public string CurrencySymbol
        {
            get { return this.cs; }
            set { this.cs = value; }
        }


        private string type;
        public string Type
        {
            get { return this.type; }
            set { this.type = value; }
        }
    }
}

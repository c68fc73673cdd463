// GENERATED SKELETON - replace with the real stand-in
using System; using System.Collections; using System.Collections.Generic;
using UnityEngine;
namespace UnityEngine.Purchasing
{
    public class ProductDefinition
    {
        public string id { get; set; }
        public string storeSpecificId { get; set; }
    }
}

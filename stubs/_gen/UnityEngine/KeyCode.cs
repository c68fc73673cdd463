// GENERATED SKELETON - replace with the real stand-in
using System; using System.Collections; using System.Collections.Generic;
namespace UnityEngine
{
    public enum KeyCode
    {
        Space,
        Escape,
    }
}

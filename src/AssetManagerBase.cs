/*
 * Empty MonoBehaviour base from which AttributeIconAssetManager derives; it adds no members of its
 * own.
 */
using UnityEngine;

using ZALDENEX.Net;

public class AssetManagerBase : MonoBehaviour {

}

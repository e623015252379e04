/*
 * Empty class with no members.
 */
using Ionic.Zlib;
using UnityEngine;

public class PSP2InPackageData
{
}

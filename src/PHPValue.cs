/*
 * Holds one shared static server base address, marked non-serialized.
 */
using UnityEngine;
using System;
using Boo.Lang;

public static class PHPValue
{
	[System.NonSerialized]
	public static string IP = "http://203.0.113.10";
}

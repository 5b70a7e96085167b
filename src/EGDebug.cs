/*
 * Static logging API in which every method body is empty, so calls do nothing; the caller still
 * evaluates its arguments.
 */
using System;

using UnityEngine;

public class EGDebug
{
	public static void LogError (string msg)
	{
	}

	public static void LogError (string msg, UnityEngine.Object obj)
	{
	}

	public static void Log (string msg)
	{
	}

	public static void Log (string msg, UnityEngine.Object obj)
	{
	}

	public static void LogWarning (string msg)
	{
	}

	public static void LogWarning (string msg, UnityEngine.Object obj)
	{
	}

	public static void Break ()
	{
	}
}

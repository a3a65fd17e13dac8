/// <summary>
/// Repository for any type of utility array method that might be needed
/// </summary>

using UnityEngine;
using System;

/// <summary>
/// Array and single-object cast helpers.
/// </summary>
public class Utilities
{
    /// <summary>
    /// Helper routine that casts the input array to another array of a specified type
    /// <param name="input">the array to convert</param>
    /// <returns>the newly converted array of type TOutput</returns>
    /// </summary>
	public static TOutput[] ConvertComponents<TInput, TOutput>(TInput[] input) where TOutput : class
	{
		// The result has the same length as input, with null for each element that is not a
		// TOutput. A null input array makes Array.ConvertAll throw ArgumentNullException.
		return Array.ConvertAll<TInput, TOutput>(input, ConvertType<TInput, TOutput>);
	}

    /// <summary>
    /// Helper routine to convert a single components/gameobject from one object type to another
    /// <param name="input">the object to convert</param>
    /// <returns>the converted object or null if unable to convert</returns>
    /// </summary>
    public static TOutput ConvertType<TInput, TOutput>(TInput input) where TOutput : class
    {
        // An as-cast: it gives null for a null input or a type mismatch and never throws.
        return input as TOutput;
    }
}

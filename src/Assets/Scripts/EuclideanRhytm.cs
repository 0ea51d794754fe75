/*
 * Builds Euclidean rhythms with Bjorklund's method. Bjorklund lays out hits and rests, then pairs
 * them. _BjorklundIteration keeps appending the remainder groups onto the leading groups until at
 * most one remainder is left, then concatenates them. RhythmBinary returns the greatest common
 * divisor of its arguments by Euclid's algorithm.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class EuclideanRhytm : MonoBehaviour {

	public static string Rythm (int m, int k) {
		return "mo";
	}

	public static int RhythmBinary (int m, int k) {
		if (k == 0) {
			return m;
		}

		return RhythmBinary (k, m % k);
	}

	/// <summary>
	/// Example with length 8, hits 3, "x" and ".": groups go [x., x., x., ., .], then [x.., x..,
	/// x.], then [x..x., x..], giving "x..x.x..".
	/// </summary>
	public static string Bjorklund (int length, int hits, string X, string O) {
		List<string> tmpPattern = new List<string> ();
		int i = 0;
		for (i = 0; i < length; i++) {
			tmpPattern.Add (i < hits ? X : O);
		}

		i = 0;
		int j = hits;
		List<string> tmp = new List<string> ();
		while (i < hits && j < length) {
			tmp.Add(tmpPattern[i++] + tmpPattern [j++]);
		}
		
		while (i < hits) {
			tmp.Add (tmpPattern [i++]);
		}

		while (j < length) {
			tmp.Add (tmpPattern [j++]);
		}

		return _BjorklundIteration (tmp, Math.Min (hits, length - hits));
	}

	private static string _BjorklundIteration (List<string> tmp, int k) {
		List<string> newTmp = new List<string> ();
		if (k <= 1) {
			return MergeSubRhytms(tmp);
		}

		int i = 0;
		int j = k;
		while (i < k && j < tmp.Count) {
			newTmp.Add (tmp [i++] + tmp [j++]);

		}

		while (i < k) {
			newTmp.Add (tmp [i++]);
		}
		
		while (j < tmp.Count) {
			newTmp.Add (tmp [j++]);
		}
		return _BjorklundIteration (newTmp, Math.Min (k, tmp.Count - k));
	}

	private static string DebugTMP (List<string> tmp) {
		string debug = string.Empty;

		foreach (string str in tmp) {
			debug += "[" + str + "]";
		}

		return debug;
	}

	private static string MergeSubRhytms (List<string> subRythms) {
		string Rythm = string.Empty;
		foreach (string str in subRythms) {
			Rythm += str;
		}

		return Rythm;
	}

}

/*
 * Searches from minValue toward maxValue, adding each halved step while smallEnough accepts it,
 * and returns minValue if no step is accepted.
 */
using System;
public static class Algorithms {
	public static float BinarySearch(float minValue, float maxValue, Predicate<float> smallEnough) {
		var maxDelta = maxValue-minValue;
		var delta = maxDelta/2;
		var current = minValue;
		while(delta > 1e-9) {
			if(smallEnough(current+delta)) {
				current += delta;
			}
			delta /= 2;
		}
		return current;
	}
}

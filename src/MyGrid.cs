/*
 * Returns every integer point from (-length,-length) to (length,length), row by row; length 1
 * gives nine points.
 */
using System.Collections.Generic;
using UnityEngine;


public static class MyGrid
{
	public static List<Vector2> GetGridPoints(int length){

		var gridPoints = new List<Vector2>();

		for(int i = -length; i <=length; i++){
			for(int j = -length; j <=length; j++){
				
				gridPoints.Add(new Vector2(j,i));
				
			}
		}

		return gridPoints;
	}

}

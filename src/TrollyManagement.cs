/*
 * Holds fixed per-level game tables as public arrays, with no methods of its own. Tables with
 * twenty rows or columns give one entry per level, and the rectangular ones are indexed [platform,
 * level].
 */
using UnityEngine;

public class TrollyManagement : MonoBehaviour {

	
	/// <summary>
	/// Three single-Vector3 rows that differ only in y: 1.7 in row 0 and 1.62 in rows 1 and 2.
	/// </summary>
	public Vector3[][] arrowDistance = new Vector3[][]{new Vector3[]{new Vector3(0, 1.7f, -0.6f)},new Vector3[]{new Vector3(0, 1.62f, -0.6f)},new Vector3[]{new Vector3(0, 1.62f, -0.6f)}} ;
	/// <summary>
	/// Holds each of 1 to 20 exactly once, so it reorders the levels without gaps or repeats.
	/// </summary>
	public int[] levelToLoad=new int[]{1,3,6,4,5,2,8,14,7,10,12,11,18,9,15,16,17,13,19,20};
	public int[][] propsPosition=new int[][]{new int[]{0},new int[]{0},new int[]{0},new int[]{0},new int[]{0},new int[]{0},new int[]{0},new int[]{0},new int[]{0},new int[]{0},new int[]{1},new int[]{1},new int[]{1},new int[]{1},new int[]{2},new int[]{2},new int[]{0},new int[]{2},new int[]{2},new int[]{2}};
	/// <summary>
	/// One row of 13 values, identical to levelCoinTarget, so only [0][0] to [0][12] exist.
	/// </summary>
	public int[][] AiAnimal = new int[][]{new int[]{34, 58, 70, 58, 41, 60, 125, 120, 125, 173, 166, 166, 204},
};
	
	public int[][] levelCoinTarget = new int[][] { new int[]{ 34, 58, 70, 58, 41, 60, 125, 120, 125, 173, 166, 166, 204} };
	/// <summary>
	/// Row lengths grow from two to seven, and values may repeat within a row, as in {1, 4, 1}.
	/// </summary>
	public int[][] levelPath = new int[][] { new int[]{ 0, 1 }, new int[]{ 4, 0 }, new int[]{ 1, 4, 1 }, new int[]{ 3, 6, 8 }, new int[]{ 8, 5, 7 }, new int[]{ 7, 9, 5 }, new int[]{ 1, 9, 6 }, new int[]{ 3, 1, 4 }, new int[]{ 10, 3, 9 }, new int[]{ 7, 8, 1 }, new int[]{ 12, 20, 15 }, new int[]{ 18, 17, 14 }, new int[]{ 19, 13, 16, 17 }, new int[]{ 14, 15, 16, 20 }, new int[]{ 2, 16, 18, 14, 17 }, new int[]{ 13, 9, 6, 10, 20 }, new int[]{ 11, 8, 11, 7, 9 }, new int[]{ 5, 15, 10, 8, 11 }, new int[]{ 11, 9, 12, 16, 13, 15 }, new int[]{ 13, 15, 17, 19, 7, 10, 13 } };

	
	/// <summary>
	/// Each row begins with its one-based level number, so row i starts with i + 1, and the later
	/// entries are 0, 1 or 2.
	/// </summary>
	public int[][] levelAnimalType=new int[][]{ 
												new int[]{ 1,0,1 },
												new int[]{ 2,0,0 },
												new int[]{ 3,1,0 },
												new int[]{ 4,1,1 },
												new int[]{ 5,0,0,2 },
												new int[]{ 6,0,1,2 },
												new int[]{ 7,1,1,1 },
												new int[]{ 8,1,2,1 },
												new int[]{ 9,2,1,0 },
												new int[]{ 10,1,1,1 },
												new int[]{ 11,1,2,1 },
												new int[]{ 12,2,2,2 },
												new int[]{ 13,0,1,2,0 },
												new int[]{ 14,0,2,1,0 },
												new int[]{ 15,2,2,0,0 },
												new int[]{ 16,1,0,1,2 },
												new int[]{ 17,2,0,1,0 },
												new int[]{ 18,0,0,1,1 },
												new int[]{ 19,0,2,0,1,0 },
												new int[]{ 20,2,2,1,1,0,0 }};
	//time for each level
	public int[,] levelTimer = new int[,]{
											//android version
											{ 20, 25, 50, 50, 60, 60, 65, 75, 100, 80, 100, 80, 140, 100, 190, 150, 150, 170, 190, 190 },
											//iOS version
											{ 20, 25, 50, 50, 60, 60, 65, 75, 100, 80, 100, 80, 140, 100, 190, 150, 150, 170, 190, 190 }
											};
	/// <summary>
	/// Every entry is 50, for both platforms and all twenty levels.
	/// </summary>
	public int[,] extraTime=new int[,]{
											//android version
											{ 50, 50, 50, 50, 50, 50, 50, 50, 50, 50, 50, 50, 50, 50, 50, 50, 50, 50, 50, 50 },
											//iOS version
											{ 50, 50, 50, 50, 50, 50, 50, 50, 50, 50, 50, 50, 50, 50, 50, 50, 50, 50, 50, 50 }									
	};

}

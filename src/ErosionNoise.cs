using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Shapes the 16x16 edge chunks around a stage area into a wall by writing -1 or 1 into a chunk's
/// noise cells along one side or corner.
/// </summary>
public class ErosionNoise
{
	public ErosionNoise ()
	{
		
	}
	
	/// <summary>
	/// noiseArray must hold at least 256 cells, indexed x + z * 16. Only chunks at x or z of -3 or
	/// 2 get a wall; any other chunk falls through with _Wall 0 and is shaped as a corner.
	/// </summary>
	public void Erosion(int chunkX, int chunkZ, float[] noiseArray)
	{
		int[] _RegionA = new int[17];
		Stack <int> _RegionS = new Stack <int> ();
		int _X = chunkX;
		int _Z = chunkZ;
		int _Wall = 0;
		if (chunkX == -3)
		{
			_Wall = 7;	// regionA's right border is the erosion wall.
			_Z = chunkZ - 1;
		}
		else if (chunkX == 2)
		{
			_Wall = 3;	// regionA's left border is the erosion wall.
			_Z = chunkZ + 1;		
		}
		
		if (chunkZ == -3)
		{
			_Wall = 5;	// regionA's top border is the erosion wall.
			_X = chunkX + 1;
		}
		else if (chunkZ == 2)
		{
			_Wall = 1;	// regionA's bottom border is the erosion wall.
			_X = chunkX - 1;		
		}
		
		// Corner chunks override the side settings above, so this block must stay after them.
		if (chunkX == -3 && chunkZ == -3)
		{
			_Wall = 6;	// regionA's bottom-right corner is the erosion wall.
			_Z = -3;
		}
		else if (chunkX == -3 && chunkZ == 2)
		{
			_Wall = 0;	// regionA's top-right corner is the erosion wall.
			_X = -3;
		}
		else if (chunkX == 2 && chunkZ == -3)
		{
			_Wall = 4;	// regionA's bottom-left corner is the erosion wall.	
			_X = 2;
		}
		else if (chunkX == 2 && chunkZ == 2)
		{
			_Wall = 2;	// regionA's top-left corner is the erosion wall.	
			_Z = +2;
		}
		
		// The foundation seed uses the shifted neighbour coordinate, so two adjacent wall chunks
		// draw the same end height and their walls meet without a step.
		System.Random _RXZ = new System.Random(_X ^ _Z ^ MonoInstance<World>.instance.bossStageSeed);
		System.Random _RYInChunkXZ = new System.Random(chunkX ^ chunkZ ^ MonoInstance<World>.instance.bossStageSeed);
		_RegionA[0] = _RXZ.Next(0,16);		// the initial height of foundation point.
		_RegionA[16] = _RYInChunkXZ.Next(0,16);		// the initial height of ceiling point.
		
		int L = 0;
		int R = 16;	
		
		// For corners, the cells from 0 through L are pinned to a flat 0 or 15 before subdivision,
		// so the curve bends into the corner. For example, with _RegionA[0] = 9 in case 6, cells
		// 0..9 become 15 and subdivision runs from 9 to 16.
		switch (_Wall)
		{
		case 0:
			L = _RegionA[0];
			for (int i = 0 ; i <= L ; i ++)
			{
				_RegionA[i] = 0;
			}
			break;
		case 2:
			L = 15 - _RegionA[0];
			for (int i = 0 ; i <= L ; i ++)
			{
				_RegionA[i] = 0;
			}
			break;
		case 4:
			L = 15 - _RegionA[0];
			for (int i = 0 ; i <=  L; i ++)
			{
				_RegionA[i] = 15;
			}
			break;
		case 6:
			L = _RegionA[0];
			for (int i = 0 ; i <= L ; i ++)
			{
				_RegionA[i] = 15;
			}
			break;
		}
		
		// This is midpoint subdivision with an explicit stack. Each midpoint gets a random height
		// between its two ends, so the profile stays within the end heights and never leaves
		// 0..15.
		while (L != R || _RegionS.Count > 1)
		{
			// When a span shrinks to one step, the next pending span is popped. Its left end is
			// the previous right end, and its right end is the value pushed earlier.
			if (L == R)
			{
				L = _RegionS.Pop();
				R = _RegionS.Pop();
			}
			_RegionS.Push(R);
			int _Y = (L + R)/2;
			if (_Y != L)
			{
				int _Ya = Mathf.Min(_RegionA[L],_RegionA[R]);
				int _Yb = Mathf.Max(_RegionA[L],_RegionA[R]);
				// Next's upper bound is exclusive, so the +1 lets the midpoint equal the higher
				// end.
				_RegionA[_Y] = _RYInChunkXZ.Next(_Ya,_Yb+1);	// The Y value of _Y index.
			}
			R = _Y;
		}
		
		for (int i = 0 ; i < 16 ; i ++)
		{
			for (int j = 0 ; j < 16 ; j ++)
			{
				int Index = i+ j * 16;
				// _Wall/2 picks one of four orientations. Each pair of wall codes shares the same
				// fill test and differs only in which cells were pinned above.
				if (_Wall/2 == 0)
				{
					if (j >= _RegionA[i])
					{
						noiseArray[Index] = -1.0f;
					}
					else
					{
						noiseArray[Index] = 1.0f;
					}
				}
				else if (_Wall/2 == 1)
				{
					if (i >= _RegionA[15-j])
					{
						noiseArray[Index] = -1.0f;
					}
					else
					{
						noiseArray[Index] = 1.0f;
					}
				}
				else if (_Wall/2 == 2)
				{
					if (j <= _RegionA[15-i])
					{
						noiseArray[Index] = -1.0f;
					}
					else
					{
						noiseArray[Index] = 1.0f;
					}
				}
				else if (_Wall/2 == 3)
				{
					if (i <= _RegionA[j])
					{
						noiseArray[Index] = -1.0f;
					}
					else
					{
						noiseArray[Index] = 1.0f;
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Same algorithm as Erosion, but the wall chunks sit at x or z of 2 and 5 instead of -3 and 2.
	/// </summary>
	public void ErosionForTutorial(int chunkX, int chunkZ, float[] noiseArray)
	{
		int[] _RegionA = new int[17];
		Stack <int> _RegionS = new Stack <int> ();
		int _X = chunkX;
		int _Z = chunkZ;
		int _Wall = 0;
		if (chunkX == 2)
		{
			_Wall = 7;	// regionA's right border is the erosion wall.
			_Z = chunkZ - 1;
		}
		else if (chunkX == 5)
		{
			_Wall = 3;	// regionA's left border is the erosion wall.
			_Z = chunkZ + 1;		
		}
		
		if (chunkZ == 2)
		{
			_Wall = 5;	// regionA's top border is the erosion wall.
			_X = chunkX + 1;
		}
		else if (chunkZ == 5)
		{
			_Wall = 1;	// regionA's bottom border is the erosion wall.
			_X = chunkX - 1;		
		}
		
		if (chunkX == 2 && chunkZ == 2)
		{
			_Wall = 6;	// regionA's bottom-right corner is the erosion wall.
			_Z = 2;
		}
		else if (chunkX == 2 && chunkZ == 5)
		{
			_Wall = 0;	// regionA's top-right corner is the erosion wall.
			_X = 2;
		}
		else if (chunkX == 5 && chunkZ == 2)
		{
			_Wall = 4;	// regionA's bottom-left corner is the erosion wall.	
			_X = 5;
		}
		else if (chunkX == 5 && chunkZ == 5)
		{
			_Wall = 2;	// regionA's top-left corner is the erosion wall.	
			_Z = 5;
		}
		
		System.Random _RXZ = new System.Random(_X ^ _Z ^ MonoInstance<World>.instance.bossStageSeed);
		System.Random _RYInChunkXZ = new System.Random(chunkX ^ chunkZ ^ MonoInstance<World>.instance.bossStageSeed);
		_RegionA[0] = _RXZ.Next(0,16);		// the initial height of foundation point.
		_RegionA[16] = _RYInChunkXZ.Next(0,16);		// the initial height of ceiling point.
		
		int L = 0;
		int R = 16;	
		
		switch (_Wall)
		{
		case 0:
			L = _RegionA[0];
			for (int i = 0 ; i <= L ; i ++)
			{
				_RegionA[i] = 0;
			}
			break;
		case 2:
			L = 15 - _RegionA[0];
			for (int i = 0 ; i <= L ; i ++)
			{
				_RegionA[i] = 0;
			}
			break;
		case 4:
			L = 15 - _RegionA[0];
			for (int i = 0 ; i <=  L; i ++)
			{
				_RegionA[i] = 15;
			}
			break;
		case 6:
			L = _RegionA[0];
			for (int i = 0 ; i <= L ; i ++)
			{
				_RegionA[i] = 15;
			}
			break;
		}
		
		while (L != R || _RegionS.Count > 1)
		{
			if (L == R)
			{
				L = _RegionS.Pop();
				R = _RegionS.Pop();
			}
			_RegionS.Push(R);
			int _Y = (L + R)/2;
			if (_Y != L)
			{
				int _Ya = Mathf.Min(_RegionA[L],_RegionA[R]);
				int _Yb = Mathf.Max(_RegionA[L],_RegionA[R]);
				_RegionA[_Y] = _RYInChunkXZ.Next(_Ya,_Yb+1);	// The Y value of _Y index.
			}
			R = _Y;
		}
		
		for (int i = 0 ; i < 16 ; i ++)
		{
			for (int j = 0 ; j < 16 ; j ++)
			{
				int Index = i+ j * 16;
				if (_Wall/2 == 0)
				{
					if (j >= _RegionA[i])
					{
						noiseArray[Index] = -1.0f;
					}
					else
					{
						noiseArray[Index] = 1.0f;
					}
				}
				else if (_Wall/2 == 1)
				{
					if (i >= _RegionA[15-j])
					{
						noiseArray[Index] = -1.0f;
					}
					else
					{
						noiseArray[Index] = 1.0f;
					}
				}
				else if (_Wall/2 == 2)
				{
					if (j <= _RegionA[15-i])
					{
						noiseArray[Index] = -1.0f;
					}
					else
					{
						noiseArray[Index] = 1.0f;
					}
				}
				else if (_Wall/2 == 3)
				{
					if (i <= _RegionA[j])
					{
						noiseArray[Index] = -1.0f;
					}
					else
					{
						noiseArray[Index] = 1.0f;
					}
				}
			}
		}
	}
}

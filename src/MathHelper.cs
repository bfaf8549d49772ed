using UnityEngine;
using System;

/// <summary>
/// Static helpers for vector, angle, rounding, probability and shuffle maths. Random calls use
/// UnityEngine.Random, so results follow its shared seed.
/// </summary>
public class MathHelper
{
	private const int halfSinDataCount = 61;
	
	#region val
	public const float minFloat = 0.000001f;
	#endregion
	
	#region data
	/// <summary>
	/// 61 samples of a curve rising from 0 to 1 at index 30 and falling back to 0 at index 60;
	/// index is time * 60, so each step is 1/60 of the unit interval.
	/// </summary>
	static private float[] halfSinData = new float[]{ 
		0f,		0.03440741f,	0.07081482f,	0.109f,
		0.1487408f,		0.1898148f,		0.232f,			0.2750741f,
		0.3188148f,		0.363f,		0.4074074f,		0.4518148f,
		0.496f,			0.5397407f,		0.5828148f,		0.625f,
		0.6660741f,		0.7058148f,		0.744f,			0.7804074f,
		0.8148148f,		0.847f,		0.8767408f,		0.9038148f,
		0.928f,			0.9490741f,		0.9668148f,		0.981f,
		0.9914074f,		0.9978148f,		1f,				0.9978148f,
		0.9914074f,		0.981f,		0.9668148f,		0.9490741f,
		0.928f,				0.9038148f,		0.8767408f,		0.8470001f,
		0.8148147f,		0.7804074f,		0.744f,				0.7058149f,
		0.666074f,		0.625f,				0.5828149f,		0.5397407f,
		0.496f,				0.4518148f,		0.4074075f,		0.3629999f,
		0.3188148f,		0.2750741f,		0.2320001f,		0.1898148f,
		0.1487407f,		0.109f,				0.07081488f,	0.03440737f,
		0f								
	};
	#endregion
	#region method
	#region public
	/// <summary>
	/// 判断两个vector3是否近似相等
	/// </summary>
	/// <param name="vec1"></param>
	/// <param name="vec2"></param>
	/// <returns></returns>
	public static bool Approximately(Vector3 vec1, Vector3 vec2)
	{
		// Each axis is compared separately with Mathf.Approximately, so this is not a distance
		// test.
		return (Mathf.Approximately(vec1.x, vec2.x) && Mathf.Approximately(vec1.y, vec2.y) && Mathf.Approximately(vec1.z, vec2.z))
				? true : false;
	}
	
	/// <summary>
	/// 获取在指定camera的裁剪面的宽高
	/// </summary>
	/// <param name="camera"></param>
	/// <param name="zPosInCameraSpace">以camera为坐标原点时，裁剪面在z轴上的坐标</param>
	/// <param name="clipPlaneHeight"></param>
	/// <param name="clipPlaneWidth"></param>
	[Obsolete("Use Camera.CalculateClipPlaneSize() instead")]
	public static void CalculateClipPlaneSize(Camera camera, float zPosInCameraSpace, out float clipPlaneHeight, out float clipPlaneWidth)
	{
		// Height of the frustum slice at depth z is 2 * z * tan(fov / 2). With fov 60 and z 10
		// that is about 11.55, and width is height times aspect.
		clipPlaneHeight = Mathf.Tan(camera.fov/2f * Mathf.Deg2Rad) * zPosInCameraSpace * 2f;
		clipPlaneWidth = clipPlaneHeight * camera.aspect;
	}
	/// <summary>
	/// 将相对坐标（0-1）的Rect转换为真实的屏幕坐标
	/// </summary>
	/// <param name="rect"></param>
	/// <returns></returns>
	[Obsolete("Use Rect.ConvertRelativeToScreen() instead")]
	public static Rect ConvertRectRelativeToScreen(Rect rect)
	{
		return new Rect(	rect.x * Screen.width, rect.y * Screen.height,
						rect.width * Screen.width, rect.height * Screen.height);
	}
	/// <summary>
	/// 将真实屏幕坐标的Rect转换为相对的
	/// </summary>
	/// <param name="rect"></param>
	/// <returns></returns>
	[Obsolete("Use Rect.ConvertScreenToRelative() instead")]
	public static Rect ConvertRectScreenToRelative(Rect rect)
	{
		return new Rect(	rect.x / Screen.width, rect.y / Screen.height,
						rect.width / Screen.width, rect.height / Screen.height);
	}
	
	/// <summary>
	/// 余弦
	/// </summary>
	/// <param name="number">弧度。要做的时候把角度转成弧度传进来。已定义角度转弧度的变量。</param>
	/// <returns></returns>
	public static float Cos(float par0)
	{
		return (float)Math.Cos((double)par0);
	}
	/// <summary>
	/// 快速向下取整。与MathHelper.FloorPosistiveZero()不同， 对于负数的行为是向下取整而非向零取整。
	/// </summary>
	/// <param name="number"></param>
	/// <returns></returns>
	public static int FastFloor(float x)
	{
		// The cast truncates toward zero, so negatives need one subtracted: -1.5 casts to -1,
		// which is above -1.5, giving -2.
		int truncated = (int)x;
		return ((x < truncated) ? (truncated - 1) : truncated);		
	}
	/// <summary>
	/// 向下取整。
	/// </summary>
	/// <param name="par0"></param>
	/// <returns></returns>
	public static int Floor_double(double par0)
	{
		int i = (int)par0;
		// Same truncate-then-correct rule as FastFloor, using double precision. Values outside the
		// int range do not fit the cast.
		return par0 >= (double)i ? i : i - 1;
	}
	/// <summary>
	/// 向下取整。
	/// </summary>
	/// <param name="par0"></param>
	/// <returns></returns>
	public static long Floor_double_long(double par0)
	{
		long truncated = (long)par0;
		// Long version for values beyond the int range, e.g. -2.5 gives -2 and then -3.
		return ((par0 >= truncated) ? truncated : (truncated - 1L));
	}
	/// <summary>
	/// 对vector的xyz向下取整
	/// </summary>
	/// <param name="vec3"></param>
	/// <returns></returns>
	public static Vector3 FloorVector3(Vector3 vec)
	{
		return new Vector3(Mathf.Floor(vec.x), Mathf.Floor(vec.y), Mathf.Floor(vec.z));
	}
	/// <summary>
	/// 获取二维数组的某一行
	/// </summary>
	/// <typeparam name="T"></typeparam>
	/// <param name="twoDArray"></param>
	/// <param name="lineNum"></param>
	/// <returns></returns>
	/// <exception cref="IndexOutOfRangeException">lineNum不存在</exception>
	/// <exception cref="NullReferenceException">twoDArray为null</exception>
	public static T[] Get2DArrayLine<T>(T[,] twoDArray,int lineNum)
	{
		// Returns null rather than throwing for a null array or an out-of-range row, whatever the
		// exception tags say.
		if(twoDArray == null || lineNum < 0 || lineNum >= twoDArray.GetLength(0))
		{
			return null;
		}
		T[] twoDArrayLine=new T[twoDArray.GetLength(1)];
		for (int j=0;j<twoDArrayLine.Length;++j)
		{
			twoDArrayLine[j]=twoDArray[lineNum,j];
		}
		return twoDArrayLine;
	}
	/// <summary>
	/// 返回角度小于180的等价角度
	/// </summary>
	/// <param name="angle"></param>
	/// <returns></returns>
	public static float GetFixedAngle(float angle)
	{
		// Only one 360 is taken off, so 270 gives -90 but 600 gives 240. Negative inputs pass
		// through unchanged.
		if(angle>180f)
			angle-=360f;
		return angle;
	}
	/// <summary>
	/// 获取沿一个半正弦曲线渐变的值
	/// 
	/// 描述： 0.0--0.5由0加到1， 0.5--1.0由1减到0
	/// 如果时间调整为0.25s到0.75s则是瞬起瞬降的效果（像个半砖一样）。
	/// 如果时间小于0或大于1，都返回0.
	/// </summary>
	/// <param name="time"></param>
	/// <returns></returns>
	public static float GetHalfSinValue(float time)
	{
		// Negative time gives 0. The table index is time * 60 truncated, so 0.5 gives index 30 and
		// the value 1.
		if(time < 0f)
			return 0f;
		time *= 60f;
		int x = (int)time;
		
		// Any time above 59.5/60 maps to the last entry, which is 0, so times past 1 also return 0
		// and never index past the table.
		if(time>59.5f)
			x=60;
		return halfSinData[x];
	}
	/// <summary>
	/// 将要瞄准的终点设置为能击中目标的位置，若不能击中则将终点设置为目标位置。
	/// mepos：自己的位置
	/// targetpos: 活动靶心
	/// speed_me：子弹速度
	/// velocity_target:活动靶心的速度
	/// </summary>
	public static Vector3 GetHitPos(Vector3 mePos, Vector3 targetPos, float speed_me, Vector3 velocity_target)
	{
		// Falls back to the current target position when the bullet speed is below 0.1 or no root
		// is found.
		Vector3 hitPos=targetPos;
		float speed_target=velocity_target.magnitude;
		if(Mathf.Abs(speed_me)>=0.1f)
		{
			// A target that is nearly still is aimed at directly.
			if((Mathf.Abs(speed_target)<0.01f))
			{
				return targetPos;
			}
			
			// The angle is measured between the target-to-shooter line and the target's heading,
			// which is the law-of-cosines angle in the intercept triangle.
			Vector3 hitLine=mePos-targetPos;//目标点到自己的向量
			Vector3 velocity_hitvector=velocity_target.normalized;//移动方向
			
			float hitLineDegree=Vector3.Angle(hitLine,velocity_hitvector);//暴击线和射击线的夹角
			float hitLineLen = hitLine.magnitude;//射击线长度
			
			float dis,a,b,c,t1_square;

			//速度相同
			if(Mathf.Abs(speed_target-speed_me)<0.01f)
			{
				// With equal speeds the triangle is isosceles, so the target travels d / (2 cos
				// angle). At angle 60 and d 10 this is 10. A target moving away or sideways is never
				// caught, so the target position is aimed at.
				dis=hitLineLen/(2f*Mathf.Cos(hitLineDegree*Mathf.Deg2Rad));
				if(dis<0f || float.IsInfinity(dis))
				{
					return hitPos;
				}
				Vector3 v_targetHit = velocity_hitvector * dis;
				hitPos = targetPos + v_targetHit;
				return hitPos;
			}
						
			// Quadratic in the distance x the target moves: (1 - (vs/vt)^2) x^2 - 2 d cos(angle) x
			// + d^2 = 0, from the law of cosines with the bullet covering x * vs / vt.
			a=1f-Mathf.Pow(speed_me/speed_target,2f);
			b=-(2f*hitLineLen*Mathf.Cos(hitLineDegree*Mathf.Deg2Rad));
			c=hitLineLen*hitLineLen;
			t1_square=b*b-4f*a*c;
			if(t1_square>=0f)
			{
				float t1=Mathf.Sqrt(t1_square);
				// The roots are distances along the heading, not times, despite their names. The
				// smaller non-negative one is the earliest intercept.
				float time1=(-b+t1)/(2f*a);
				float time2=(-b-t1)/(2f*a);
				float t;
				if(time1>=0f && time2>=0f)
				{
					if(time1<=time2)
						t=time1;
					else
						t=time2;
				}
				else if(time1>=0f)
				{
					t=time1;
				}
				else if(time2>=0f)
				{
					t=time2;
				}
				else
				{
					// If both roots are negative there is no intercept, so the target position is
					// aimed at.
					t=0f;
				}
				Vector3 v_selfHit=velocity_hitvector*t;
				return targetPos+v_selfHit;
			}
			else
			{
				// A negative discriminant means no intercept. An error is logged and the target
				// position is returned.
				Debug.LogError("can't hit");
			}
		}
		return hitPos;
	}
	
	/// <summary>
	/// 输入瞄准层个数，得到层级遮罩，瞄准有效。
	/// </summary>
	/// <param name="layerCount">输入0以上31以下的整数。</param>
	/// <returns>层级遮罩4字节，对应32个单位层的开启关闭。</returns>
	public static LayerMask GetLayerMaskByLayerCount(int layerCount)
	{
		// Clamped to 0..31, then 2^layerCount, so this is the mask of that one layer, e.g. 5 gives
		// 32. It is not a count of layers.
		layerCount=Mathf.Clamp(layerCount, 0, 31);
		return (LayerMask)(1 << layerCount);
	}
	/// <summary>
	/// Picks an index with the weights in p, at a resolution of 1/100. Weights are rounded to
	/// hundredths, and the last index takes all remaining chance. With {0.3, 0.5, 0.2}, draws 0-29
	/// give 0, 30-79 give 1, and the rest give 2.
	/// </summary>
	public static int GetRandomByProbability(float[] p)
	{
		int precision = 100;
		int ran = UnityEngine.Random.Range(0,precision);
		int sum = 0;
		for (int i = 0; i < p.Length-1; i++) {
			sum += Mathf.RoundToInt(p[i]*precision);
			if(ran < sum )
			{
				return i;
			}
		}
		return p.Length-1;
	}
	/// <summary>
	/// 给定一个bool数组，从为true的元素中随机抉择一个，并返回该元素的下标。
	/// 
	/// </summary>
	/// <param name="l">bool数组</param>
	/// <returns>为true的元素的下标。如果数组中没有为true的元素则返回-1。</returns>
	public static int GetRandomIndexByTrue(bool[] l)
	{
		// The first pass counts the true entries. The second pass returns the entry whose rank
		// among true entries was drawn. With no true entries the draw is 0 and no match is found,
		// so the result is -1.
		int randomRank=0;
		int i;
		for (i=0;i<l.Length;++i)
		{
			if (l[i])
			{
				++randomRank;
			}
		}
		randomRank=UnityEngine.Random.Range(0, randomRank);
		int trueRank=0;
		for (i=0;i<l.Length;++i)
		{
			if (l[i])
			{
				if (trueRank==randomRank)
				{
					return i;
				}
				else
				{
					++trueRank;
				}
			}
		}
		return -1;
	}
	/// <summary>
	/// 随机获取一组不重复的数字
	/// 
	/// 描述： 范围是[0, n-1] 共n个数字组成的数组。
	/// </summary>
	/// <param name="n"></param>
	/// <returns></returns>
	public static int[] GetRandomNoRepeatNums(int n)
	{
		if(n<=0)
		{
			return null;
		}
		int[] array = new int[n];
		for (int i = 0; i < n; i++)
		{
			array[i] = i;	
		}
		// Fisher-Yates shuffle. Each position swaps with a random index up to and including
		// itself, giving every permutation equal chance.
		for (int i = n - 1; i > 0; i--)
		{
			int swapIndex = UnityEngine.Random.Range(0, i + 1);
			if (swapIndex != i)
			{
				int temp = array[i];
				array[i] = array[swapIndex];
				array[swapIndex] = temp;
			}
		}
		return array;
	}
	/// <summary>
	/// 随机获取一组不重复的数字，并用result参数返回
	/// 
	/// 描述： 范围是[0, n-1] 共n个数字组成的数组。
	/// </summary>
	/// <param name="n"></param>
	/// <returns></returns>
	public static void GetRandomNoRepeatNums(int[] result)
	{
		// Same shuffle into a caller-owned array, which is overwritten with 0..n-1. Null or empty
		// arrays are left as they are.
		if(result!=null)
		{
			int n = result.Length;
			if(n>0)
			{
				for (int i = 0; i < n; i++)
				{
					result[i] = i;	
				}
				for (int i = n - 1; i > 0; i--)
				{
					int swapIndex = UnityEngine.Random.Range(0, i + 1);
					if (swapIndex != i)
					{
						int temp = result[i];
						result[i] = result[swapIndex];
						result[swapIndex] = temp;
					}
				}
			}
		}
	}
	/// <summary>
	/// 获取Rect内的随机点
	/// </summary>
	/// <param name="rect"></param>
	/// <returns></returns>
	[Obsolete("Use Rect.GetRandomPos() instead")]
	public static Vector2 GetRandomPosInRect(Rect rect)
	{
		// Each axis takes its own t, so points fall across the whole area.
		float t = UnityEngine.Random.Range(0f, 1f);
		float s = UnityEngine.Random.Range(0f, 1f);
		return new Vector2(rect.x * t + rect.xMax * (1f - t), rect.y * s + rect.yMax * (1f - s));
	}
	/// <summary>
	/// 得到两个vector的距离的平方
	/// </summary>
	/// <param name="vec1"></param>
	/// <param name="vec2"></param>
	/// <returns></returns>
	public static float GetSqrDistance(Vector3 vec1, Vector3 vec2)
	{
		return (vec1-vec2).sqrMagnitude;
	}
	/// <summary>
	/// 判断有符号夹角。
	/// 
	/// 描述：根据y轴判断。
	/// </summary>
	/// <param name="me"></param>
	/// <param name="other"></param>
	/// <returns></returns>
	public static bool IsDirectionAtDirecitonRight(Vector2 me, Vector2 other)
	{
		// (y, -x) is the vector rotated 90 degrees clockwise, so a positive dot means other is to
		// the right. Collinear or zero gives false.
		Vector2 my_right=new Vector2(me.y, -me.x);
		return Vector2.Dot(my_right, other)>0;
	}
	/// <summary>
	/// 判断有符号夹角,xz平面。
	/// 
	/// 描述：根据y轴判断。
	/// </summary>
	/// <param name="me"></param>
	/// <param name="other"></param>
	/// <returns></returns>
	public static bool IsDirectionAtDirecitonRight(Vector3 me, Vector3 other)
	{
		// Same clockwise-right test on the xz plane. It relies on ToVector2 keeping x and z, as
		// Vector3To2 does.
		Vector2 my_right = new Vector2(me.z, - me.x);
		return Vector2.Dot(my_right, other.ToVector2()) > 0;
	}
	/// <summary>
	/// 切勿用==判断两个float，这会产生不可预见的后果 
	/// </summary>
	/// <param name="a"></param>
	/// <param name="b"></param>
	/// <returns></returns>
	public static bool IsFloatEqual(float a, float b)
	{
		return Mathf.Abs(a-b)<minFloat;
	}
	/// <summary>
	/// 相对于用==判断float是否为0更安全的判断方式
	/// </summary>
	/// <param name="a"></param>
	/// <returns></returns>
	public static bool IsFloatZero(float a)
	{
		return Mathf.Abs(a)<minFloat;
	}
	/// <summary>
	/// 判断一个坐标是否在传入的矩形框内
	/// </summary>
	/// <param name="rect"></param>
	/// <param name="pos"></param>
	/// <returns></returns>
	[Obsolete("Use Rect.Contains() instead")]
	public static bool IsInRect(Rect rect, Vector2 pos)
	{
		return rect.xMin<= pos.x && 
				pos.x<=rect.xMax && 
				rect.yMin <= pos.y && 
				pos.y<=rect.yMax;
	}
	/// <summary>
	/// 判断某点是否在一个框内。
	/// 
	/// 描述：左右手系通用。
	/// </summary>
	/// <param name="pos"></param>
	/// <param name="vecs"></param>
	/// <returns></returns>
	public static bool IsPosInRectangle(Vector3 pos, Vector3[] vecs)
	{
		// The vertices are walked as a closed polygon. The point is inside only if it is strictly
		// to the right of every edge, which needs clockwise order in xz. Points on an edge are
		// outside. An empty array gives true.
		for(int i = 0; i < vecs.Length; i ++)
		{
			if(i == vecs.Length - 1 )
			{
				if(!IsDirectionAtDirecitonRight(vecs[0]-vecs[i], pos-vecs[i]))
				{
					return false;
				}
			}
			else
			{
				if(!IsDirectionAtDirecitonRight(vecs[i+1]-vecs[i], pos-vecs[i]))
				{
					return false;
				}
			}
		}
		return true;
	}
	/// <summary>
	/// 判断概率数组是否正常，太小的数字也视为不正常了。
	/// </summary>
	/// <param name="p"></param>
	/// <returns></returns>
    public static bool IsProbabilityListAvaliable(float[] p)
    {
        if(p == null)
        {
            return false;
        }
        float sum = 0f;
        for (int i = 0; i < p.Length; i++) {
            sum += p[i];
        }
        // Only the sum is checked: weights summing to under 0.1 count as unusable. Negative
        // entries are not rejected.
        if(sum < 0.1f)
        {
            return false;
        }
        return true;
    }
	/// <summary>
	/// 判断p是否为true，返回结果为true
	/// </summary>
	/// <param name="p">接收0-1范围的浮点数</param>
	/// <returns>结果是true或false</returns>
	public static bool IsProbabilityTrue(float p)
	{
		int precision = 100;
		float ran = p*precision;
		
		// The draw is an integer 0..99 compared to p * 100, so 0.255 acts like 0.26, p <= 0 is
		// never true, and p >= 1 is always true.
		return UnityEngine.Random.Range(0,precision)<ran;
	}
	/// <summary>
	/// 判断某Transform是否在某Transform前方
	/// </summary>
	/// <param name="me"></param>
	/// <param name="other"></param>
	/// <returns></returns>
	public static bool IsTransfromAtTransformFront(Transform me, Transform other)
	{
		return Vector3.Dot(other.position - me.position, me.forward)>0;
	}
	/// <summary>
	/// 判断两个vector2是否在精度范围内相等
	/// </summary>
	/// <param name="v1"></param>
	/// <param name="v2"></param>
	/// <returns></returns>
	public static bool IsVector2Equal(Vector2 v1, Vector2 v2)
	{
		return Mathf.Abs(v1.x - v2.x) < minFloat && Mathf.Abs(v1.y - v2.y) < minFloat;
	}
	/// <summary>
	/// 判断两个vector3是否在精度范围内相等
	/// </summary>
	/// <param name="v1"></param>
	/// <param name="v2"></param>
	/// <returns></returns>
	public static bool IsVector3Equal(Vector3 v1, Vector3 v2)
	{
		return Mathf.Abs(v1.x - v2.x) < minFloat && Mathf.Abs(v1.y - v2.y) < minFloat && Mathf.Abs(v1.z - v2.z) < minFloat;
	}
	/// <summary>
	/// 完成概率列表的变换
	/// </summary>
	/// <param name="p1">开始概率</param>
	/// <param name="p2">结束概率</param>
	/// <param name="t">线性转变</param>
	/// <returns></returns>
	public static float[] LerpProbabilityList(float[] p1, float[] p2, float t)
	{
		// Result length follows p1. p2 must be at least as long.
		float[] result = new float[p1.Length];
		for (int i = 0; i < p1.Length; i++) {
			result[i] = Mathf.Lerp(p1[i],p2[i],t);
		}
		return result;
	}
	/// <summary>
	/// 规范化概率列表
	/// </summary>
	/// <param name="p"></param>
	public static void NormalizeProbability(float[] p)
	{
		// A sum of 0 divides by zero and fills p with NaN or infinity. Check with
		// IsProbabilityListAvaliable first.
		float sum = 0f;
		for (int i = 0; i < p.Length; i++) {
			sum += p[i];
		}
		for (int i = 0; i < p.Length; i++) {
			p[i] /= sum;
		}
	}
	/// <summary>
	/// 将相对坐标的Rect转换为真实坐标Rect.
	/// </summary>
	/// <param name="r"></param>
	/// <returns></returns>
	public static Rect RectRelative2Real(Rect r)
	{
		return new Rect(r.x*Screen.width,r.y*Screen.height,r.width*Screen.width,r.height*Screen.height);
	}
	/// <summary>
	/// 二维坐标系，将方向向量进行旋转。X右Y上。
	/// </summary>
	/// <param name="direction"></param>
	/// <param name="angle"></param>
	/// <returns></returns>
	[Obsolete("Use Vector2.Rotate() instead")]
	public static Vector2 RotateDirection(Vector2 direction,float angle)
	{
		angle *= Mathf.Deg2Rad;
		// Rotating by -angle makes positive angles turn clockwise with X right and Y up. For
		// example, (0,1) at 90 gives (1,0).
		float cos = Mathf.Cos(-angle);
		float sin = Mathf.Sin(-angle);
		return new Vector2(	direction.x*cos-direction.y*sin,
							direction.x*sin+direction.y*cos);
	}
	/// <summary>
	/// 三维坐标系，在xz平面中，将方向向量进行沿y轴旋转。X右Z前。
	/// 
	/// 描述： 在XZ平面中沿着顺时针旋转
	/// </summary>
	/// <param name="direction"></param>
	/// <param name="angle"></param>
	/// <returns></returns>
	[Obsolete("Use Vector3.Rotate() instead")]
	public static Vector3 RotateDirection(Vector3 direction,float angle)
	{
		angle *= Mathf.Deg2Rad;
		float cos = Mathf.Cos(-angle);
		float sin = Mathf.Sin(-angle);
		// The y component is dropped to 0, so the result stays in the xz plane.
		return new Vector3(	direction.x*cos-direction.z*sin,
							0,
							direction.x*sin+direction.z*cos);
	}
	/// <summary>
	/// 缩放范围
	/// </summary>
	/// <param name="range"></param>
	/// <param name="scale"></param>
	/// <returns></returns>
	public static Vector2 ScaleRange(Vector2 range, float scale)
	{
		float center = (range.x + range.y) * 0.5f;	
		// The range is rescaled about its midpoint, e.g. (2,6) with scale 2 gives (0,8). Reversed
		// ranges come out in ascending order.
		float radius = Mathf.Abs(range.y - center);	
		return new Vector2(	center - scale * radius,
							center + scale * radius);
	}
	/// <summary>
	/// 设置颜色的alpha,并返回设置后的颜色
	/// </summary>
	/// <param name="color"></param>
	/// <param name="alpha"></param>
	[Obsolete("Use Color.SetAlpha() instead")]
	public static Color SetAlpha(Color color,float alpha)
	{
		return new Color(color.r,color.g,color.b,alpha);
	}
	/// <summary>
	/// 修改vector3的x项，并返回修改后的三维向量
	/// </summary>
	/// <param name="vec3"></param>
	/// <param name="x"></param>
	/// <returns></returns>
	[Obsolete("Use Vector3.SetX() instead")]
	public static Vector3 SetX(Vector3 vec3, float x)
	{
		return new Vector3(x, vec3.y, vec3.z);
	}
	/// <summary>
	/// 修改vector3的y项，并返回修改后的三维向量
	/// </summary>
	/// <param name="vec3"></param>
	/// <param name="y"></param>
	/// <returns></returns>
	[Obsolete("Use Vector3.SetY() instead")]
	public static Vector3 SetY(Vector3 vec3, float y)
	{
		return new Vector3(vec3.x, y, vec3.z);
	}
	/// <summary>
	/// 修改vector3的z项，并返回修改后的三维向量
	/// </summary>
	/// <param name="vec3"></param>
	/// <param name="z"></param>
	/// <returns></returns>
	[Obsolete("Use Vector3.SetZ() instead")]
	public static Vector3 SetZ(Vector3 vec3, float z)
	{
		return new Vector3(vec3.x, vec3.y, z);
	}
	/// <summary>
	/// 正弦
	/// </summary>
	/// <param name="number">弧度。要做的时候把角度转成弧度传进来。已定义角度转弧度的变量。</param>
	/// <returns></returns>
	public static float Sin(float par0)
	{
		return (float)Math.Sin((double)par0);
	}
	/// <summary>
	/// 开根号
	/// </summary>
	/// <param name="par0"></param>
	/// <returns></returns>
	public static float Sqrt_float(float par0)
	{
		return Mathf.Sqrt(par0);
	}
	public static void Swap(ref float a, ref float b)
	{
		float temp = a;
		a = b;
		b = temp;
	}
	/// <summary>
	/// 将vec2数组都转换为vec3数组
	/// </summary>
	/// <param name="vec2s"></param>
	/// <returns></returns>
	[Obsolete("Use Vector2[].ToVector3() instead")]
	public static Vector3[] Vector2ArrayTo3(Vector2[] vec2s)
	{
		Vector3[] result = new Vector3[vec2s.Length];
		for (int i = 0; i < vec2s.Length; i++) {
			result[i] = vec2s[i].ToVector3();
		}
		return result;
	}
	/// <summary>
	/// 将二维向量转换为三维向量
	/// </summary>
	/// <param name="vec2"></param>
	/// <returns></returns>
	[Obsolete("Use Vector2.ToVector3() instead")]
	public static Vector3 Vector2To3(Vector2 vec2)
	{
		// Vector2.y goes to z and y is set to 0, the xz-plane convention used here.
		return new Vector3(vec2.x, 0, vec2.y);
	}
	/// <summary>
	/// 将三维向量转换为二维向量
	/// </summary>
	/// <param name="vec3"></param>
	/// <returns></returns>
	[Obsolete("Use Vector3.ToVector2() instead")]
	public static Vector2 Vector3To2(Vector3 vec3)
	{
		return new Vector2(vec3.x,vec3.z);
	}
	#endregion
	#region set/get
	public static LayerMask everythingLayer
	{
		// -1 sets all 32 bits, which selects every layer.
		get{return (LayerMask)(-1);}
	}
	public static LayerMask nothingLayer
	{
		get{return (LayerMask)(0);}
	}
	#endregion
	#endregion
}

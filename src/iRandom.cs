using System;

/// <summary>
/// 랜덤을 구동시켜주는 구동기
/// </summary>
public sealed class iRandom
{
	static readonly Random s_random = new Random((int)DateTime.Now.Ticks);

	/// <summary>
	/// 랜덤한 값을 가져옴
	/// </summary>
	public static Random Random()
	{
		return s_random;
	}

	/// <summary>
	/// 랜덤 범위 설정
	/// </summary>
	/// <param name="start">Start.</param>
	/// <param name="end">End.</param>
	public static int Range(int start, int end)
	{
		// Every call draws from the one generator, seeded once from clock ticks; end is exclusive.
		return Random().Next(start, end);
	}
}

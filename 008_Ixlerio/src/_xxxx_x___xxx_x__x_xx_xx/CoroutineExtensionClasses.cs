/*
 * Two immutable holders: one pairs a source and target with a label and a value, the other records
 * a start and end, a label, a value and a list of indexed entries. Constructors store their
 * arguments without any checks.
 */
using System;
using System.Collections.Generic;
using Ixlerio._x__x__x_x_xx_x_xxxx___;

namespace Ixlerio._xxxx_x___xxx_x__x_xx_xx;

public class CoroutineLink
{
	public readonly __x_xx_x_xx___x__x____xx Source;
	public readonly __x_xx_x_xx___x__x____xx Target;
	public readonly object Value;
	public readonly string Label;
	public CoroutineLink(__x_xx_x_xx___x__x____xx source,  __x_xx_x_xx___x__x____xx target, string label, object value)
	{
		Source = source;
		Target = target;
		Label=label;
		Value=value;
	}
}

public class CoroutineSegment{
	public readonly int Start;
	public readonly int End;
	public readonly object Value;
	public readonly string Label;
	/// <summary>
	/// Readonly fixes only the reference, so changes the caller makes to this list stay visible
	/// here.
	/// </summary>
	public readonly List<Tuple<int, _xxxxx________x_xxxx_x_>> Entries;
	public CoroutineSegment(int start, int end, object value, string label, List<Tuple<int, _xxxxx________x_xxxx_x_>> entries )
	{
		Start=start;
		End=end;
		Value=value;
		Label=label;
		Entries=entries;
	}
}

/*
 * Building blocks for dynamic content rules. They cover fields and comparison operators for
 * conditions, and a condition contract returning a bool for a brain context and attachment source.
 * Sort orders and And/Or combinators complete the set, and each enum keeps 0 for Undefined.
 */
using Newtonsoft.Json;
using RegEx = System.Text.RegularExpressions.Regex;
using WelreLio.Core.Util;
using JSON = WelreLio.Core.Util.JSON;
using WelreLio.Core.Model;
using static WelreLio.Core.Model.Attachment; // its nested types

namespace WelreLio.Client.Model.DynamicContent
{
	public enum Field
	{
		Undefined = 0,
		Notes,
		Name,
		Label,
		IsForgotten,
	}

	public enum FieldOperator
	{
		Undefined = 0,
		ContainsRegEx,
		Contains,
		Equals,
		GreaterThan,
		LessThan,
		GreaterThanOrEquals,
		LessThanOrEquals,
		NotEquals,
		DoesNotContain,
		DoesNotContainRegEx,
		IsEmpty,
        IsNotEmpty
	}

	public interface IEvaluatable
	{
		bool Evaluate(BrainContext context, IAttachmentSource src);
	}

    public enum Sort
	{
		Undefined = 0,
		Name,
		DateModified,
		NameDescending,
		DateModifiedDescending,
	}

	public enum LogicalOp
	{
		Undefined = 0,
		And,
		Or,
	}
}

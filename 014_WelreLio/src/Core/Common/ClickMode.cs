/*
 * Three click modes: single, double, or hold.
 */
using System;
using WelreLio;

namespace WelreLio.Core.Common {
	public enum ClickMode {
		Single,
		Double,
		Hold
	}
}

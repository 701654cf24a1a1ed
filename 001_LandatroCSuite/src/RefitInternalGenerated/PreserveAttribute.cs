/*
 * Declares an internal sealed attribute that may be placed on types, constructors, methods,
 * properties, fields, events and delegates, carrying two public flags, AllMembers and Conditional;
 * all compiler warnings are disabled for the file.
 */
#pragma warning disable
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Runtime.Serialization.Json;
using Refit;

namespace RefitInternalGenerated
{
	[global::System.AttributeUsageAttribute(global::System.AttributeTargets.Class | global::System.AttributeTargets.Struct | global::System.AttributeTargets.Enum | global::System.AttributeTargets.Constructor | global::System.AttributeTargets.Method | global::System.AttributeTargets.Property | global::System.AttributeTargets.Field | global::System.AttributeTargets.Event | global::System.AttributeTargets.Interface | global::System.AttributeTargets.Delegate)]
	sealed class PreserveAttribute : System.Attribute
	{
	    public bool AllMembers;
	    public bool Conditional;
	}
}

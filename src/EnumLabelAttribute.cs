/*
 * Field attribute that captures the member names of the given enum type.
 */
using UnityEngine;
using System;

[AttributeUsage( AttributeTargets.Field )]
 public class EnumLabelAttribute : PropertyAttribute {
 	public string[] EnumNames { get; private set; }
	public EnumLabelAttribute ( Type enumType ) {
		EnumNames = Enum.GetNames( enumType );
	}
}

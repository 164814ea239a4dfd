using System;

// Inspectorで編集できるプロパティ
[AttributeUsage(AttributeTargets.Property)]
public class ExposePropertyAttribute : Attribute
{
}

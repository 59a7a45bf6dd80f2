/*
 * Exercises bratalio's reflection helpers on a small Sample class: type relations, creating an
 * instance, reading and writing a field and a property by name, invoking methods and
 * single-attribute lookup.
 */
using System;
using System.Reflection;
using bratalio;
using Xunit;

namespace bratalio.Tests;

/// <summary>Reflection helpers: type tests, member access and attributes.</summary>
public class ReflectionTests
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    sealed class TagAttribute : Attribute { }

    /// <summary>
    /// Two Tag attributes, allowed by AllowMultiple, give a lookup that expects one attribute a
    /// duplicate.
    /// </summary>
    [Tag, Tag]
    sealed class Sample
    {
        public int Counter;
        public string Name { get; set; } = "s";
        public int Twice(int x) => 2 * x;
    }

    [Fact]
    public void Type_tests()
    {
        Assert.True(type.IsTypeOf(typeof(ArgumentNullException), typeof(ArgumentException)));
        // IsTypeOf takes the tested type first and the base type second; the reverse order fails.
        Assert.False(type.IsTypeOf(typeof(ArgumentException), typeof(ArgumentNullException)));
        Assert.True(type.IsIntegralSignedNumber(typeof(long)));
        Assert.False(type.IsIntegralNumber(typeof(char)));
        Assert.True(type.IsNullable(typeof(int?)));
        Assert.Throws<ArgumentException>(() => type.ImplementsInterface(typeof(IDisposable), typeof(IDisposable)));
    }

    [Fact]
    public void Member_access_and_attributes()
    {
        var sample = type.CreateInstance<Sample>();
        field.SetInstanceValue(sample, nameof(Sample.Counter), 4);
        property.SetInstanceValue(sample, nameof(Sample.Name), "n");
        Assert.Equal(4, field.GetInstanceValue(sample, nameof(Sample.Counter)));
        Assert.Equal("n", property.GetInstanceValue(sample, nameof(Sample.Name)));
        Assert.Equal(6, method.InvokeInstanceMethod(sample, nameof(Sample.Twice), 3));
        // Math.Max has several overloads; the int arguments must select the int one for the result
        // to equal int 3.
        Assert.Equal(3, method.InvokeStaticMethod(typeof(Math), nameof(Math.Max), 2, 3));
        // The duplicate Tag makes GetAttribute throw, while an absent attribute yields null.
        Assert.Throws<EUnexpected>(() => type.GetAttribute<TagAttribute>(typeof(Sample)));
        Assert.Null(type.GetAttribute<ObsoleteAttribute>(typeof(Sample)));
    }
}

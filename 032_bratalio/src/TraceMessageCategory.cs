/*
 * Declares four empty marker attributes, two allowed on classes and interfaces and two allowed on
 * parameters; none of them holds data or behavior of its own.
 */
using System;

namespace bratalio;

[AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface)]
public class sync_only_disposableAttribute       : Attribute { }

[AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface)]
public class sync_only_disposable_asyncAttribute : Attribute { }

[AttributeUsage(AttributeTargets.Parameter)]
public class for_disposeAttribute  : Attribute { }

[AttributeUsage(AttributeTargets.Parameter)]
public class reset_disposeAttribute: Attribute { }

using System.Collections.Generic;
using System.Threading;
using CommonHelpers;

namespace BookRegistry.Server
{
    partial class QueryContext
    {
        // The state of QueryContext belongs to one request: it lives in the request's async flow
        // (AsyncLocal), so concurrent requests never see each other's contexts. A list or map that
        // Reset has dropped is made anew on the next use.
        static readonly AsyncLocal<QueryContext> _CurrentInstance_ = new();
        static readonly AsyncLocal<List<QueryContext>> _AssignedInstances_ = new();
        static readonly AsyncLocal<Dictionary<CallChain, QueryContext[]>> _InstancesByCallChain_ = new();

        [HAsyncStatic]
        static QueryContext _CurrentInstance { get => _CurrentInstance_.Value; set => _CurrentInstance_.Value = value; }

        [HAsyncStatic]
        static List<QueryContext> _AssignedInstances
        {
            get => _AssignedInstances_.Value ??= new List<QueryContext>();
            set => _AssignedInstances_.Value = value;
        }

        [HAsyncStatic]
        static Dictionary<CallChain, QueryContext[]> _InstancesByCallChain
        {
            get => _InstancesByCallChain_.Value ??= new Dictionary<CallChain, QueryContext[]>();
            set => _InstancesByCallChain_.Value = value;
        }

        /// <summary>True when the current call chain has a query context (Current would not throw).</summary>
        [HAsyncStatic]
        public static bool HasCurrentInstance =>
            _CurrentInstance != null || (_InstancesByCallChain_.Value?.ContainsKey(CallChain.Current) ?? false);
    }

    /// <summary>
    /// Identity of the current call chain: the async flow that serves one request (made on first use
    /// in the flow, inherited by the calls it makes).
    /// </summary>
    sealed class CallChain
    {
        static readonly AsyncLocal<CallChain> _Current_ = new();

        [HAsyncStatic]
        public static CallChain Current => _Current_.Value ??= new CallChain();
    }

    static class QueryContextMapExtensions
    {
        /// <summary>The contexts assigned in the call chain, or null when it has none.</summary>
        public static QueryContext[] TryGetValue(this Dictionary<CallChain, QueryContext[]> map, CallChain callChain) =>
            map.TryGetValue(callChain, out QueryContext[] contexts) ? contexts : null;
    }
}

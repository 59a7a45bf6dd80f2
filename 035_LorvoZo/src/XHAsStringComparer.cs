/*
 * Orders arbitrary objects by their string forms, so that a non-generic IComparer can sort mixed
 * or non-string values as text. Compare first turns each argument into a string, using
 * ToStringCallback if one was given and ToString otherwise, while a null argument stays null. It
 * then picks one comparison rule from settings fixed when the instance is built. A
 * StringComparisonCallback wins outright; otherwise nulls sort first and the rest goes to an
 * explicit StringComparison, ordinal, invariant, or the current-culture default. The ordinal and
 * invariant flags can only be set through the Create factory methods.
 */
using System;
using System.Collections;
namespace LorvoZo
{
	public class XHAsStringComparer : IComparer 
    {
		#region Fields (6)

		/// <summary>
		/// Set only by CreateOrdinal or CreateInvariant, each on a fresh instance, so at most one
		/// of these two flags is ever true.
		/// </summary>
		private bool _Ordinal_;
		private bool _Invariant_;
		private bool _IgnoreCase_;
		/// <summary>
		/// Nullable so that "not chosen" can be told apart from any real enum value; while null,
		/// Compare falls through to the ordinal, invariant or default branches.
		/// </summary>
		private StringComparison? _StringComparison_;
		/// <summary>
		/// When set, this callback replaces all of Compare's own null handling, so it must itself
		/// accept null strings.
		/// </summary>
		private XHStringComparisonCallback _StringComparisonCallback_;
		private XHToStringCallback _ToStringCallback_;

		#endregion

		#region Properties (8)

		public bool IsOrdinal
		{
			get
			{
				return this._Ordinal_;
			}
		}

		public bool IsInvariant
		{
			get
			{
				return this._Invariant_;
			}
		}

		public bool IgnoreCase
		{
			get
			{
				return this._IgnoreCase_;
			}
		}

		public StringComparison? StringComparison
		{
			get
			{
				return this._StringComparison_;
			}
		}

		public XHStringComparisonCallback StringComparisonCallback
		{
			get
			{
				return this._StringComparisonCallback_;
			}
		}

		public XHToStringCallback ToStringCallback
		{
			get
			{
				return this._ToStringCallback_;
			}
		}

		#endregion

		#region Constructors (5)

		/// <summary>
		/// Every use of the type goes through LorvoZo_Core.Access() once, before any instance or
		/// static member is touched.
		/// </summary>
		static XHAsStringComparer()
		{
			LorvoZo_Core.Access();
		}

		/// <summary>
		/// With every field left at its default, Compare does a case-sensitive, culture-sensitive
		/// string.Compare.
		/// </summary>
		public XHAsStringComparer()
        {
        }

        /// <summary>
        /// The null ToStringCallback means each argument is turned into text with its own ToString.
        /// </summary>
        public XHAsStringComparer(bool ignoreCase)
            : this(null, ignoreCase)
		{
		}

        public XHAsStringComparer(StringComparison stringComparison)
            : this(null, stringComparison)
		{
		}

        /// <summary>
        /// The typed second argument makes this call resolve to the (toStringCallback,
        /// stringComparisonCallback) constructor.
        /// </summary>
        public XHAsStringComparer(
            [XHOptional] XHStringComparisonCallback stringComparisonCallback)
            : this(null, stringComparisonCallback)
		{
		}

        public XHAsStringComparer(
            [XHOptional] XHToStringCallback toStringCallback, bool ignoreCase)
		{
			this._ToStringCallback_ = toStringCallback;

            this._IgnoreCase_ = ignoreCase;
		}

        public XHAsStringComparer(
            [XHOptional] XHToStringCallback toStringCallback, StringComparison stringComparison)
		{
			this._ToStringCallback_ = toStringCallback;

            this._StringComparison_ = stringComparison;
		}

        public XHAsStringComparer(
            [XHOptional] XHToStringCallback toStringCallback, [XHOptional] XHStringComparisonCallback stringComparisonCallback)
		{
			this._ToStringCallback_ = toStringCallback;

			this._StringComparisonCallback_ = stringComparisonCallback;
		}

		#endregion

		#region Methods (21)

		// Public Methods (1) 

        public int Compare([XHOptional] object o1, [XHOptional] object o2)
		{
			// A null argument is never passed to ToStringCallback or ToString; it stays null here
			// and is handled below.
			string _item_1 = null;

            string _item_2 = null;

			if (o1 != null)
				_item_1 = (this.ToStringCallback != null) ? this.ToStringCallback(o1) : o1.ToString();

			if (o2 != null)
				_item_2 = (this.ToStringCallback != null) ? this.ToStringCallback(o2) : o2.ToString();

            // The branches are tried in a fixed order: callback, then nulls, then
            // StringComparison, ordinal, invariant and default. For example, Compare(null, "a")
            // returns -1, and Compare("a", "A") on a comparer built with ignoreCase true returns
            // 0.
            if (this.StringComparisonCallback != null)
                return this.StringComparisonCallback(_item_1, _item_2);
            else if (_item_1 == null && _item_2 == null)
                return 0;
            else if (_item_1 == null && _item_2 != null)
                return -1;
            else if (_item_1 != null && _item_2 == null)
                return 1;
            else
                return (this.StringComparison != null)
                    ? string.Compare(_item_1, _item_2, (System.StringComparison)this.StringComparison)
                    : (this.IsOrdinal) 
                    ? XHString.CompareOrdinal(_item_1, _item_2, this.IgnoreCase)
                    : (this.IsInvariant) 
                    ? XHString.CompareInvariant(_item_1, _item_2, this.IgnoreCase)
                    : string.Compare(_item_1, _item_2, this.IgnoreCase);
		}

		// Public Methods (4) 

        public static XHAsStringComparer CreateOrdinal(bool ignoreCase)
        {
            // Passes no ToStringCallback, so the arguments are turned into text with ToString.
            return CreateOrdinal(null, ignoreCase);
        }

        public static XHAsStringComparer CreateInvariant(bool ignoreCase)
        {
            return CreateInvariant(null, ignoreCase);
        }

        public static XHAsStringComparer CreateOrdinal(
            [XHOptional] XHToStringCallback toStringCallback, bool ignoreCase)
        {
            // The ignoreCase constructor leaves StringComparison null, which lets Compare reach
            // the ordinal branch once the flag is set.
            XHAsStringComparer _comparer_ = new XHAsStringComparer(ignoreCase);

            _comparer_._Ordinal_ = true;

            _comparer_._ToStringCallback_ = toStringCallback;

            return _comparer_;
        }

        public static XHAsStringComparer CreateInvariant(
            [XHOptional] XHToStringCallback toStringCallback, bool ignoreCase)
        {
            XHAsStringComparer _comparer_ = new XHAsStringComparer(ignoreCase);

            _comparer_._Invariant_ = true;

            _comparer_._ToStringCallback_ = toStringCallback;

            return _comparer_;
        }
		#endregion
	}
}

/*
 * Carries the arguments handed to a form when it opens: named input and output values, a hidden
 * dictionary of extra arguments, an edit value, a zoom collection, an open mode, a caption and
 * some flags. Every constructor chains to the parameterless one, so the three dictionaries exist
 * before any named input is stored. InArg and OutArg read an entry by name and cast it to the
 * requested type. AccessRightsInfo reads an "AccessRights" entry from FantomArgs and falls back to
 * a freshly built default when that entry is absent or of another type.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Fenvovia.Libs.Base.DataObjects;
using Fenvovia.Libs.Base.Helpers;

namespace Fenvovia.Libs.Base.Interfaces
{
    public class poFormArgs
    {
        #region Constructors


        [MethodImpl(MethodImplOptions.NoInlining)]
        public poFormArgs()
        {
            // Open mode starts as Normal, and the dictionaries start empty rather than null so the
            // other constructors can index InArgs directly; the setters below can still replace
            // them with null.
            this.OpenMode = poFormOpenMode.Normal;
            this.InArgs = new Dictionary<string, object>();
            this.OutArgs = new Dictionary<string, object>();
            this.FantomArgs = new Dictionary<string, object>();
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public poFormArgs(string inArgName, object inArgValue)
            : this()
        {
            // Indexer assignment adds the key or overwrites it, and does not throw on an existing
            // name.
            this.InArgs[inArgName] = inArgValue;
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public poFormArgs(string[] inArgNames, object[] inArgValues)
            : this()
        {
            // The loop runs over the names array only. A shorter values array throws
            // IndexOutOfRangeException, and surplus values are ignored. Repeated names keep the
            // last value: names {"a","a"} with values {1,2} leave InArgs["a"] equal to 2.
            for (int i = 0; i < inArgNames.Length; i++)
                this.InArgs[inArgNames[i]] = inArgValues[i];
        }


        #endregion
        #region Private Fields



        private Dictionary<string, object> _inArgs;

        private Dictionary<string, object> _outArgs;

        private bool _isDetailForm;

        private string _formCaption;

        private poFormOpenMode _openMode;

        private object _editValue;

        private poDataObjectsCollection _zoomCollection;

        private Dictionary<string, object> _fantomArgs;

        private bool _designerIsActive;

        private bool _unPinned;

        #endregion
        #region Public Methods


        [MethodImpl(MethodImplOptions.NoInlining)]
        public T InArg<T>(string name)
        {
            // A missing name throws KeyNotFoundException and a value of another type throws
            // InvalidCastException. A stored null with a value type as T throws
            // NullReferenceException on unboxing.
            return (T)this.InArgs[name];
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public T OutArg<T>(string name)
        {
            // Same lookup and cast rules as InArg, applied to OutArgs.
            return (T)this.OutArgs[name];
        }
        #endregion
        #region Public Properties


        public Dictionary<string, object> InArgs
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _inArgs; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _inArgs = value; }
        }
        public Dictionary<string, object> OutArgs
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _outArgs; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _outArgs = value; }
        }
        public bool IsDetailForm
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _isDetailForm; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _isDetailForm = value; }
        }
        public string FormCaption
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _formCaption; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _formCaption = value; }
        }
        public poFormOpenMode OpenMode
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _openMode; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _openMode = value; }
        }
        public object EditValue
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _editValue; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _editValue = value; }
        }
        public poDataObjectsCollection ZoomCollection
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _zoomCollection; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _zoomCollection = value; }
        }
        /// <summary>
        /// Hidden from editor completion. AccessRightsInfo below reads its "AccessRights" entry
        /// from this dictionary.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public Dictionary<string, object> FantomArgs
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _fantomArgs; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _fantomArgs = value; }
        }
        public bool DesignerIsActive
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _designerIsActive; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _designerIsActive = value; }
        }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public poAccessRightsInfo AccessRightsInfo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // If the entry is present but null or not a poAccessRightsInfo, the getter falls
                // through to the default below.
                if (this.FantomArgs.ContainsKey("AccessRights"))
                {
                    var accRightsInfo = this.FantomArgs["AccessRights"] as poAccessRightsInfo;
                    if (accRightsInfo != null)
                        return accRightsInfo;
                }

                // A new default is built on every read and is never stored in FantomArgs, so
                // changes made to it are lost on the next read.
                var ret = new poAccessRightsInfo();
                ret.Action = "AccessRights";
                // View, Modify, Delete and Insert are all set to 1 in the default.
                ret.View = 1;
                ret.Modify = 1;
                ret.Delete = 1;
                ret.Insert = 1;
                return ret;
            }
        }


        public bool UnPinned
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _unPinned; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _unPinned = value; }
        }
        #endregion
    }
}

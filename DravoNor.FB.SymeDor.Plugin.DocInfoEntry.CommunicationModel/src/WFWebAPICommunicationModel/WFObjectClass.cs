/*
 * Data holders for items from the Web API: WFObject keeps eleven string properties common to every
 * item, and WFDrawerObject, WFFolderObject and WFFileObject add the fields of their kind. Every
 * property is a bare get/set over a private field with no validation, so values, dates included,
 * stay exactly as assigned. Each class overrides ToString to print every property on its own line.
 * WFObjectPropertyName enumerates property names, and WFObjectProperty holds one name/value pair
 * of strings.
 */
using System;
using System.Xml.Serialization;

namespace DravoNor.FB.SymeDor.Plugin.DocInfoEntry.WFWebAPICommunicationModel
{
    /// <summary>
    /// Members run 0 to 28 in declaration order and unkown is fixed at 100, leaving 29 to 99
    /// unnamed; inserting a member shifts every later value. Names are lower camel case, so
    /// drawerId differs in case from the DrawerID property, and permission,
    /// isSecurityTemplateEnabled and securityInfoTemplate have no property in these classes.
    /// </summary>
    public enum WFObjectPropertyName
    {
        objectId = 0,
        objectName,
        createdDate,
        creatorName,
        creatorEmailAddress,
        modifiedDate,
        modifierName,
        modifierEmailAddress,
        drawerId,
        drawerName,
        webViewUrl,
        description,
        parentId,
        parentName,
        contentType,
        numberOfPages,
        paperWidth,
        paperHeight,
        originalContentSize,
        thumbnail,      //プロパティ名のenumが必要ないので使用しない
        lockedDate,
        lockedByName,
        lockedByEmailAddress,
        permission,
        usage,
        securityInfo,
        isSecurityTemplateEnabled,
        securityInfoTemplate,
        isInheritedAclRoot,
        unkown = 100
    }


    /// <summary>
    /// Base of the three item kinds; it holds no Readable or Writable flag, so code with a WFObject
    /// reference must cast to a subclass to read them.
    /// </summary>
    public class WFObject
    {
        private string _objectId;
        public string ObjectID
        {
            get { return _objectId; }
            set { _objectId = value; }
        }

        private string _objectName;
        public string ObjectName
        {
            get { return _objectName; }
            set { _objectName = value; }
        }

        /// <summary>
        /// Dates are kept as text; nothing here parses them or checks their format.
        /// </summary>
        private string _createdDate;
        public string CreatedDate
        {
            get { return _createdDate; }
            set { _createdDate = value; }
        }

        private string _creatorName;
        public string CreatorName
        {
            get { return _creatorName; }
            set { _creatorName = value; }
        }

        private string _creatorEmailAddress;
        public string CreatorEmailAddress
        {
            get { return _creatorEmailAddress; }
            set { _creatorEmailAddress = value; }
        }

        private string _modifiedDate;
        public string ModifiedDate
        {
            get { return _modifiedDate; }
            set { _modifiedDate = value; }
        }

        private string _modifierName;
        public string ModifierName
        {
            get { return _modifierName; }
            set { _modifierName = value; }
        }

        private string _modifierEmailAddress;
        public string ModifierEmailAddress
        {
            get { return _modifierEmailAddress; }
            set { _modifierEmailAddress = value; }
        }

        private string _drawerId;
        public string DrawerID
        {
            get { return _drawerId; }
            set { _drawerId = value; }
        }

        private string _drawerName;
        public string DrawerName
        {
            get { return _drawerName; }
            set { _drawerName = value; }
        }

        private string _webViewUrl;
        public string WebViewUrl
        {
            get { return _webViewUrl; }
            set { _webViewUrl = value; }
        }

        /// <summary>
        /// Prints each property as Name:value followed by a comma and newline, the last with only a
        /// newline. A null property prints as nothing, so an object with only ObjectID "A1" set
        /// yields "ObjectID:A1,\nObjectName:,\n..." ending in "WebViewUrl:\n".
        /// </summary>
        public override string ToString()
        {
            return string.Format("ObjectID:{0},\nObjectName:{1},\nCreatedDate:{2},\nCreatorName:{3},\nCreatorEmailAddress:{4},\nModifiedDate:{5},\nModifierName:{6},\nModifierEmailAddress:{7},\nDrawerID:{8},\nDrawerName:{9},\nWebViewUrl:{10}\n", ObjectID, ObjectName, CreatedDate, CreatorName, CreatorEmailAddress, ModifiedDate, ModifierName, ModifierEmailAddress, DrawerID, DrawerName, WebViewUrl);
        }
    }

    /// <summary>
    /// Drawer item adding a description, read and write flags and a long usage value, which is 0
    /// until set.
    /// </summary>
    public class WFDrawerObject : WFObject
    {
        private string _description;
        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }

        private bool _readable;
        public bool Readable
        {
            get { return _readable; }
            set { _readable = value; }
        }

        private bool _writable;
        public bool Writable
        {
            get { return _writable; }
            set { _writable = value; }
        }

        private long _usage;
        public long Usage
        {
            get { return _usage; }
            set { _usage = value; }
        }

        /// <summary>
        /// Repeats the base format instead of calling base.ToString, then appends the drawer
        /// fields, with WebViewUrl now followed by a comma; a property added to WFObject has to be
        /// added here and in the two overrides below as well.
        /// </summary>
        public override string ToString()
        {
            return string.Format("ObjectID:{0},\nObjectName:{1},\nCreatedDate:{2},\nCreatorName:{3},\nCreatorEmailAddress:{4},\nModifiedDate:{5},\nModifierName:{6},\nModifierEmailAddress:{7},\nDrawerID:{8},\nDrawerName:{9},\nWebViewUrl:{10},\nDescription:{11},\nReadable:{12},\nWritable:{13},\nUsage:{14}\n", ObjectID, ObjectName, CreatedDate, CreatorName, CreatorEmailAddress, ModifiedDate, ModifierName, ModifierEmailAddress, DrawerID, DrawerName, WebViewUrl, Description, Readable, Writable, Usage);

        }
    }

    /// <summary>
    /// Folder item adding its parent's ID and name, read and write flags and IsInheritedAclRoot;
    /// the booleans are false until set.
    /// </summary>
    public class WFFolderObject : WFObject
    {
        private string _parentId;
        public string ParentID
        {
            get { return _parentId; }
            set { _parentId = value; }
        }

        private string _parentName;
        public string ParentName
        {
            get { return _parentName; }
            set { _parentName = value; }
        }

        private bool _readable;
        public bool Readable
        {
            get { return _readable; }
            set { _readable = value; }
        }

        private bool _writable;
        public bool Writable
        {
            get { return _writable; }
            set { _writable = value; }
        }

        private bool _isInheritedAclRoot;
        public bool IsInheritedAclRoot
        {
            get { return _isInheritedAclRoot; }
            set { _isInheritedAclRoot = value; }
        }

        /// <summary>
        /// Same base block as the other overrides, followed by the five folder fields in
        /// placeholders 11 to 15.
        /// </summary>
        public override string ToString()
        {
            return string.Format("ObjectID:{0},\nObjectName:{1},\nCreatedDate:{2},\nCreatorName:{3},\nCreatorEmailAddress:{4},\nModifiedDate:{5},\nModifierName:{6},\nModifierEmailAddress:{7},\nDrawerID:{8},\nDrawerName:{9},\nWebViewUrl:{10},\nParentID:{11},\nParentName:{12},\nReadable:{13},\nWritable:{14},\nIsInheritedAclRoot:{15}\n", ObjectID, ObjectName, CreatedDate, CreatorName, CreatorEmailAddress, ModifiedDate, ModifierName, ModifierEmailAddress, DrawerID, DrawerName, WebViewUrl, ParentID, ParentName, Readable, Writable, IsInheritedAclRoot);
        }
    }

    /// <summary>
    /// File item adding parent, content type, page count, paper size, original content size, lock
    /// details, security info and read and write flags.
    /// </summary>
    public class WFFileObject : WFObject
    {
        private string _parentId;
        public string ParentID
        {
            get { return _parentId; }
            set { _parentId = value; }
        }

        private string _parentName;
        public string ParentName
        {
            get { return _parentName; }
            set { _parentName = value; }
        }

        private string _contentType;
        public string ContentType
        {
            get { return _contentType; }
            set { _contentType = value; }
        }

        /// <summary>
        /// Page count and paper size are int and start at 0, so an unset value cannot be told from
        /// a real 0.
        /// </summary>
        private int _numberOfPages;
        public int NumberOfPages
        {
            get { return _numberOfPages; }
            set { _numberOfPages = value; }
        }

        private int _paperWidth;
        public int PaperWidth
        {
            get { return _paperWidth; }
            set { _paperWidth = value; }
        }

        private int _paperHeight;
        public int PaperHeight
        {
            get { return _paperHeight; }
            set { _paperHeight = value; }
        }

        /// <summary>
        /// Being a ulong, this holds sizes above uint.MaxValue, which the uint fileSize of
        /// FileProperty cannot.
        /// </summary>
        private ulong _originalContentSize;
        public ulong OriginalContentSize
        {
            get { return _originalContentSize; }
            set { _originalContentSize = value; }
        }

        //暫定修正
        //get/set宣言がないとき、プロパティ取得に失敗していたため未定義状態であっても宣言しておく
        private string _lockedDate;
        public string LockedDate
        {
            get { return _lockedDate; }
            set { _lockedDate = value; }
        }

        //暫定修正
        //get/set宣言がないとき、プロパティ取得に失敗していたため未定義状態であっても宣言しておく
        private string _lockedByName;
        public string LockedByName
        {
            get { return _lockedByName; }
            set { _lockedByName = value; }
        }

        //暫定修正
        //get/set宣言がないとき、プロパティ取得に失敗していたため未定義状態であっても宣言しておく
        private string _lockedByEmailAddress;
        public string LockedByEmailAddress
        {
            get { return _lockedByEmailAddress; }
            set { _lockedByEmailAddress = value; }
        }

        //暫定修正
        //get/set宣言がないとき、プロパティ取得に失敗していたため未定義状態であっても宣言しておく
        private string _securityInfo;
        public string SecurityInfo
        {
            get { return _securityInfo; }
            set { _securityInfo = value; }
        }

        private bool _readable;
        public bool Readable
        {
            get { return _readable; }
            set { _readable = value; }
        }

        private bool _writable;
        public bool Writable
        {
            get { return _writable; }
            set { _writable = value; }
        }

        /// <summary>
        /// Uses placeholders 0 to 23, one per property, and Boolean values print as True or False;
        /// the argument list must stay in placeholder order, since string.Format matches by index.
        /// </summary>
        public override string ToString()
        {
            return string.Format("ObjectID:{0},\nObjectName:{1},\nCreatedDate:{2},\nCreatorName:{3},\nCreatorEmailAddress:{4},\nModifiedDate:{5},\nModifierName:{6},\nModifierEmailAddress:{7},\nDrawerID:{8},\nDrawerName:{9},\nWebViewUrl:{10},\nParentID:{11},\nParentName:{12},\nContentType:{13},\nNumberOfPages:{14},\nPaperWidth:{15},\nPaperHeight:{16},\nOriginalContentSize:{17},\nLockedDate:{18},\nLockedByName:{19},\nLockedByEmailAddress:{20},\nSecurityInfo:{21},\nReadable:{22},\nWritable:{23}\n", ObjectID, ObjectName, CreatedDate, CreatorName, CreatorEmailAddress, ModifiedDate, ModifierName, ModifierEmailAddress, DrawerID, DrawerName, WebViewUrl, ParentID, ParentName, ContentType, NumberOfPages, PaperWidth, PaperHeight, OriginalContentSize, LockedDate, LockedByName, LockedByEmailAddress, SecurityInfo, Readable, Writable);
        }
    }

    /// <summary>
    /// A single name/value pair of strings; nothing here ties Name to WFObjectPropertyName, and
    /// both start as null.
    /// </summary>
    public class  WFObjectProperty
    {
        private String _name;
        public String Name
        {
            get { return _name; }
            set { _name = value; }
        }

        private String _value;
        public String Value
        {
            get { return _value; }
            set { _value = value; }
        }
    }

}

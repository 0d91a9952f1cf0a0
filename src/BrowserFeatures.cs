using System;
using System.Runtime.InteropServices;
using System.Security;

internal static class BrowserFeatures {
    [DllImport("urlmon.dll", EntryPoint = "CoInternetSetFeatureEnabled")]
    [return: MarshalAs(UnmanagedType.Error)]
    private static extern int CoInternetSetFeatureEnabled(int feature, [MarshalAs(UnmanagedType.U4)] int flags, bool enable);

    public static void DisableNavigationSounds() {
        CoInternetSetFeatureEnabled(21, 2, true);
    }


    [SuppressUnmanagedCodeSecurity]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [Guid("3050F32D-98B5-11CF-BB82-00AA00BDCE0B")]
    [ComVisible(true)]
    internal interface IHTMLEventObj {
        [return: MarshalAs(UnmanagedType.Interface)]
        BrowserFeatures.IHTMLElement GetSourceElement();
        bool GetAltKey();
        bool GetCtrlKey();
        bool GetShiftKey();
        void SetReturnValue(object value);
        object GetReturnValue();
        void SetCancelBubble(bool value);
        bool GetCancelBubble();
        [return: MarshalAs(UnmanagedType.Interface)]
        BrowserFeatures.IHTMLElement GetFromElement();
        [return: MarshalAs(UnmanagedType.Interface)]
        BrowserFeatures.IHTMLElement GetToElement();
        void SetKeyCode([In] int value);
        int GetKeyCode();
        int GetButton();
        string GetEventType();
        string GetQualifier();
        int GetReason();
        int GetX();
        int GetY();
        int GetClientX();
        int GetClientY();
        int GetOffsetX();
        int GetOffsetY();
        int GetScreenX();
        int GetScreenY();
        object GetSourceFilter();
    }

    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [SuppressUnmanagedCodeSecurity]
    [ComVisible(true)]
    [Guid("332C4426-26CB-11D0-B483-00C04FD90119")]
    internal interface IHTMLFramesCollection2 {
        object Item(ref object index);

        int GetLength();
    }

    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [Guid("163BB1E0-6E00-11CF-837A-48DC04C10000")]
    [SuppressUnmanagedCodeSecurity]
    [ComVisible(true)]
    internal interface IHTMLLocation {
        void SetHref([In] string value);

        string GetHref();

        void SetProtocol([In] string value);

        string GetProtocol();

        void SetHost([In] string value);

        string GetHost();

        void SetHostName([In] string value);

        string GetHostName();

        void SetPort([In] string value);

        string GetPort();

        void SetPathName([In] string value);

        string GetPathName();

        void SetSearch([In] string value);

        string GetSearch();

        void SetHash([In] string value);

        string GetHash();

        void Reload([In] bool forceReload);

        void Replace([In] string url);

        void Assign([In] string url);
    }

    [Guid("3050f35c-98b5-11cf-bb82-00aa00bdce0b")]
    [ComVisible(true)]
    [SuppressUnmanagedCodeSecurity]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IHTMLScreen {
        int GetColorDepth();

        void SetBufferDepth(int value);

        int GetBufferDepth();

        int GetWidth();

        int GetHeight();

        void SetUpdateInterval(int value);

        int GetUpdateInterval();

        int GetAvailableHeight();

        int GetAvailableWidth();

        bool GetFontSmoothingEnabled();
    }


    [Guid("3050f666-98b5-11cf-bb82-00aa00bdce0b")]
    [SuppressUnmanagedCodeSecurity]
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IHTMLPopup {
        void Show(int x, int y, int width, int height, ref object element);

        void Hide();

        [return: MarshalAs(UnmanagedType.Interface)]
        BrowserFeatures.IHTMLDocument GetDocument();

        bool GetIsOpen();
    }

    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [Guid("3050F25E-98B5-11CF-BB82-00AA00BDCE0B")]
    [SuppressUnmanagedCodeSecurity]
    [ComVisible(true)]
    internal interface IHTMLStyle {
        void SetFontFamily(string value);

        string GetFontFamily();

        void SetFontStyle(string value);

        string GetFontStyle();

        void SetFontVariant(string value);

        string GetFontVariant();

        void SetFontWeight(string value);

        string GetFontWeight();

        void SetFontSize(object value);

        object GetFontSize();

        void SetFont(string value);

        string GetFont();

        void SetColor(object value);

        object GetColor();

        void SetBackground(string value);

        string GetBackground();

        void SetBackgroundColor(object value);

        object GetBackgroundColor();

        void SetBackgroundImage(string value);

        string GetBackgroundImage();

        void SetBackgroundRepeat(string value);

        string GetBackgroundRepeat();

        void SetBackgroundAttachment(string value);

        string GetBackgroundAttachment();

        void SetBackgroundPosition(string value);

        string GetBackgroundPosition();

        void SetBackgroundPositionX(object value);

        object GetBackgroundPositionX();

        void SetBackgroundPositionY(object value);

        object GetBackgroundPositionY();

        void SetWordSpacing(object value);

        object GetWordSpacing();

        void SetLetterSpacing(object value);

        object GetLetterSpacing();

        void SetTextDecoration(string value);

        string GetTextDecoration();

        void SetTextDecorationNone(bool value);

        bool GetTextDecorationNone();

        void SetTextDecorationUnderline(bool value);

        bool GetTextDecorationUnderline();

        void SetTextDecorationOverline(bool value);

        bool GetTextDecorationOverline();

        void SetTextDecorationLineThrough(bool value);

        bool GetTextDecorationLineThrough();

        void SetTextDecorationBlink(bool value);

        bool GetTextDecorationBlink();

        void SetVerticalAlign(object value);

        object GetVerticalAlign();

        void SetTextTransform(string value);

        string GetTextTransform();

        void SetTextAlign(string value);

        string GetTextAlign();

        void SetTextIndent(object value);

        object GetTextIndent();

        void SetLineHeight(object value);

        object GetLineHeight();

        void SetMarginTop(object value);

        object GetMarginTop();

        void SetMarginRight(object value);

        object GetMarginRight();

        void SetMarginBottom(object value);

        object GetMarginBottom();

        void SetMarginLeft(object value);

        object GetMarginLeft();

        void SetMargin(string value);

        string GetMargin();

        void SetPaddingTop(object value);

        object GetPaddingTop();

        void SetPaddingRight(object value);

        object GetPaddingRight();

        void SetPaddingBottom(object value);

        object GetPaddingBottom();

        void SetPaddingLeft(object value);

        object GetPaddingLeft();

        void SetPadding(string value);

        string GetPadding();

        void SetBorder(string value);

        string GetBorder();

        void SetBorderTop(string value);

        string GetBorderTop();

        void SetBorderRight(string value);

        string GetBorderRight();

        void SetBorderBottom(string value);

        string GetBorderBottom();

        void SetBorderLeft(string value);

        string GetBorderLeft();

        void SetBorderColor(string value);

        string GetBorderColor();

        void SetBorderTopColor(object value);

        object GetBorderTopColor();

        void SetBorderRightColor(object value);

        object GetBorderRightColor();

        void SetBorderBottomColor(object value);

        object GetBorderBottomColor();

        void SetBorderLeftColor(object value);

        object GetBorderLeftColor();

        void SetBorderWidth(string value);

        string GetBorderWidth();

        void SetBorderTopWidth(object value);

        object GetBorderTopWidth();

        void SetBorderRightWidth(object value);

        object GetBorderRightWidth();

        void SetBorderBottomWidth(object value);

        object GetBorderBottomWidth();

        void SetBorderLeftWidth(object value);

        object GetBorderLeftWidth();

        void SetBorderStyle(string value);

        string GetBorderStyle();

        void SetBorderTopStyle(string value);

        string GetBorderTopStyle();

        void SetBorderRightStyle(string value);

        string GetBorderRightStyle();

        void SetBorderBottomStyle(string value);

        string GetBorderBottomStyle();

        void SetBorderLeftStyle(string value);

        string GetBorderLeftStyle();

        void SetWidth(object value);

        object GetWidth();

        void SetHeight(object value);

        object GetHeight();

        void SetStyleFloat(string value);

        string GetStyleFloat();

        void SetClear(string value);

        string GetClear();

        void SetDisplay(string value);

        string GetDisplay();

        void SetVisibility(string value);

        string GetVisibility();

        void SetListStyleType(string value);

        string GetListStyleType();

        void SetListStylePosition(string value);

        string GetListStylePosition();

        void SetListStyleImage(string value);

        string GetListStyleImage();

        void SetListStyle(string value);

        string GetListStyle();

        void SetWhiteSpace(string value);

        string GetWhiteSpace();

        void SetTop(object value);

        object GetTop();

        void SetLeft(object value);

        object GetLeft();

        string GetPosition();

        void SetZIndex(object value);

        object GetZIndex();

        void SetOverflow(string value);

        string GetOverflow();

        void SetPageBreakBefore(string value);

        string GetPageBreakBefore();

        void SetPageBreakAfter(string value);

        string GetPageBreakAfter();

        void SetCssText(string value);

        string GetCssText();

        void SetPixelTop(int value);

        int GetPixelTop();

        void SetPixelLeft(int value);

        int GetPixelLeft();

        void SetPixelWidth(int value);

        int GetPixelWidth();

        void SetPixelHeight(int value);

        int GetPixelHeight();

        void SetPosTop(float value);

        float GetPosTop();

        void SetPosLeft(float value);

        float GetPosLeft();

        void SetPosWidth(float value);

        float GetPosWidth();

        void SetPosHeight(float value);

        float GetPosHeight();

        void SetCursor(string value);

        string GetCursor();

        void SetClip(string value);

        string GetClip();

        void SetFilter(string value);

        string GetFilter();

        void SetAttribute(string name, object value, int flags);

        object GetAttribute(string name, int flags);

        bool RemoveAttribute(string name, int flags);
    }

    [Guid("332C4427-26CB-11D0-B483-00C04FD90119")]
    [SuppressUnmanagedCodeSecurity]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [ComVisible(true)]
    public interface IHTMLWindow2 {
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Item([In] ref object index);

        int GetLength();

        [return: MarshalAs(UnmanagedType.Interface)]
        BrowserFeatures.IHTMLFramesCollection2 GetFrames();

        void SetDefaultStatus([In] string value);

        string GetDefaultStatus();

        void SetStatus([In] string value);

        string GetStatus();

        int SetTimeout([In] string expression, [In] int milliseconds, [In] ref object language);

        void ClearTimeout([In] int timerId);

        void Alert([In] string message);

        bool Confirm([In] string message);

        [return: MarshalAs(UnmanagedType.Struct)]
        object Prompt([In] string message, [In] string defaultText);

        object GetImage();

        [return: MarshalAs(UnmanagedType.Interface)]
        BrowserFeatures.IHTMLLocation GetLocation();

        [return: MarshalAs(UnmanagedType.Interface)]
        BrowserFeatures.IOmHistory GetHistory();

        void Close();

        void SetOpener([In] object value);

        [return: MarshalAs(UnmanagedType.IDispatch)]
        object GetOpener();

        [return: MarshalAs(UnmanagedType.Interface)]
        BrowserFeatures.IOmNavigator GetNavigator();

        void SetName([In] string value);

        string GetName();

        [return: MarshalAs(UnmanagedType.Interface)]
        BrowserFeatures.IHTMLWindow2 GetParent();

        [return: MarshalAs(UnmanagedType.Interface)]
        BrowserFeatures.IHTMLWindow2 Open([In] string url, [In] string name, [In] string features, [In] bool replace);

        object GetSelf();

        object GetTop();

        object GetWindow();

        void Navigate([In] string url);

        void SetOnFocus([In] object value);

        object GetOnFocus();

        void SetOnBlur([In] object value);

        object GetOnBlur();

        void SetOnLoad([In] object value);

        object GetOnLoad();

        void SetOnBeforeUnload(object value);

        object GetOnBeforeUnload();

        void SetOnUnload([In] object value);

        object GetOnUnload();

        void SetOnHelp(object value);

        object GetOnHelp();

        void SetOnError([In] object value);

        object GetOnError();

        void SetOnResize([In] object value);

        object GetOnResize();

        void SetOnScroll([In] object value);

        object GetOnScroll();

        [return: MarshalAs(UnmanagedType.Interface)]
        BrowserFeatures.IHTMLDocument2 GetDocument();

        [return: MarshalAs(UnmanagedType.Interface)]
        BrowserFeatures.IHTMLEventObj GetEvent();

        object GetNewEnum();

        object ShowModalDialog([In] string url, [In] ref object arguments, [In] ref object options);

        void ShowHelp([In] string helpUrl, [In] object helpArgument, [In] string features);

        [return: MarshalAs(UnmanagedType.Interface)]
        BrowserFeatures.IHTMLScreen GetScreen();

        object GetOption();

        void Focus();

        bool GetClosed();

        void Blur();

        void Scroll([In] int x, [In] int y);

        object GetClientInformation();

        int SetInterval([In] string expression, [In] int milliseconds, [In] ref object language);

        void ClearInterval([In] int timerId);

        void SetOffscreenBuffering([In] object value);

        object GetOffscreenBuffering();

        [return: MarshalAs(UnmanagedType.Struct)]
        object ExecScript([In] string code, [In] string language);

        string ToStringValue();

        void ScrollBy([In] int x, [In] int y);

        void ScrollTo([In] int x, [In] int y);

        void MoveTo([In] int x, [In] int y);

        void MoveBy([In] int x, [In] int y);

        void ResizeTo([In] int x, [In] int y);

        void ResizeBy([In] int x, [In] int y);

        object GetExternal();
    }


    [SuppressUnmanagedCodeSecurity]
    [Guid("3050f4ae-98b5-11cf-bb82-00aa00bdce0b")]
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IHTMLWindow3 {
        int GetScreenLeft();

        int GetScreenTop();

        bool AttachEvent(string eventName, [In] [MarshalAs(UnmanagedType.IDispatch)] object handler);

        void DetachEvent(string eventName, [In] [MarshalAs(UnmanagedType.IDispatch)] object handler);

        int SetTimeout([In] ref object expression, int milliseconds, [In] ref object language);

        int SetInterval([In] ref object expression, int milliseconds, [In] ref object language);

        void Print();

        void SetOnBeforePrint(object value);

        object GetOnBeforePrint();

        void SetOnAfterPrint(object value);

        object GetOnAfterPrint();

        object GetClipboardData();

        object ShowModelessDialog(string url, object arguments, object options);
    }



    [Guid("3050f6cf-98b5-11cf-bb82-00aa00bdce0b")]
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [SuppressUnmanagedCodeSecurity]
    public interface IHTMLWindow4 {
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object CreatePopup([In] ref object arguments);

        [return: MarshalAs(UnmanagedType.Interface)]
        object GetFrameElement();
    }


    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [Guid("626FC520-A41E-11cf-A731-00A0C9082637")]
    [ComVisible(true)]
    [SuppressUnmanagedCodeSecurity]
    internal interface IHTMLDocument {
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object GetScript();
    }


    [Guid("3050F485-98B5-11CF-BB82-00AA00BDCE0B")]
    [ComVisible(true)]
    [SuppressUnmanagedCodeSecurity]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    internal interface IHTMLDocument3 {
        void ReleaseCapture();

        void Recalc([In] bool force);

        [return: MarshalAs(UnmanagedType.Interface)]
        BrowserFeatures.IHTMLDOMNode CreateTextNode([In] string text);

        [return: MarshalAs(UnmanagedType.Interface)]
        BrowserFeatures.IHTMLElement GetDocumentElement();

        string GetUniqueId();

        bool AttachEvent([In] string eventName, [In] [MarshalAs(UnmanagedType.IDispatch)] object handler);

        void DetachEvent([In] string eventName, [In] [MarshalAs(UnmanagedType.IDispatch)] object handler);

        void SetOnRowsDelete([In] object value);

        object GetOnRowsDelete();

        void SetOnRowsInserted([In] object value);

        object GetOnRowsInserted();

        void SetOnCellChange([In] object value);

        object GetOnCellChange();

        void SetOnDatasetChanged([In] object value);

        object GetOnDatasetChanged();

        void SetOnDataAvailable([In] object value);

        object GetOnDataAvailable();

        void SetOnDatasetComplete([In] object value);

        object GetOnDatasetComplete();

        void SetOnPropertyChange([In] object value);

        object GetOnPropertyChange();

        void SetDir([In] string value);

        string GetDir();

        void SetOnContextMenu([In] object value);

        object GetOnContextMenu();

        void SetOnStop([In] object value);

        object GetOnStop();

        object CreateDocumentFragment();

        object GetParentDocument();

        void SetEnableDownload([In] bool value);

        bool GetEnableDownload();

        void SetBaseUrl([In] string value);

        string GetBaseUrl();

        [return: MarshalAs(UnmanagedType.IDispatch)]
        object GetChildNodes();

        void SetInheritStyleSheets([In] bool value);

        bool GetInheritStyleSheets();

        void SetOnBeforeEditFocus([In] object value);

        object GetOnBeforeEditFocus();

        [return: MarshalAs(UnmanagedType.Interface)]
        BrowserFeatures.IHTMLElementCollection GetElementsByName([In] string name);

        [return: MarshalAs(UnmanagedType.Interface)]
        BrowserFeatures.IHTMLElement GetElementById([In] string id);

        [return: MarshalAs(UnmanagedType.Interface)]
        BrowserFeatures.IHTMLElementCollection GetElementsByTagName([In] string tagName);
    }

    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [Guid("332C4425-26CB-11D0-B483-00C04FD90119")]
    [SuppressUnmanagedCodeSecurity]
    [ComVisible(true)]
    internal interface IHTMLDocument2 {
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object GetScript();

        BrowserFeatures.IHTMLElementCollection GetAll();

        BrowserFeatures.IHTMLElement GetBody();

        BrowserFeatures.IHTMLElement GetActiveElement();

        BrowserFeatures.IHTMLElementCollection GetImages();

        BrowserFeatures.IHTMLElementCollection GetApplets();

        BrowserFeatures.IHTMLElementCollection GetLinks();

        BrowserFeatures.IHTMLElementCollection GetForms();

        BrowserFeatures.IHTMLElementCollection GetAnchors();

        void SetTitle(string value);

        string GetTitle();

        BrowserFeatures.IHTMLElementCollection GetScripts();

        void SetDesignMode(string value);

        string GetDesignMode();

        [return: MarshalAs(UnmanagedType.Interface)]
        BrowserFeatures.IHTMLSelectionObject GetSelection();

        string GetReadyState();

        [return: MarshalAs(UnmanagedType.Interface)]
        object GetFrames();

        BrowserFeatures.IHTMLElementCollection GetEmbeds();

        BrowserFeatures.IHTMLElementCollection GetPlugins();

        void SetActiveLinkColor(object value);

        object GetActiveLinkColor();

        void SetBackgroundColor(object value);

        object GetBackgroundColor();

        void SetForegroundColor(object value);

        object GetForegroundColor();

        void SetLinkColor(object value);

        object GetLinkColor();

        void SetVisitedLinkColor(object value);

        object GetVisitedLinkColor();

        string GetReferrer();

        [return: MarshalAs(UnmanagedType.Interface)]
        BrowserFeatures.IHTMLLocation GetLocation();

        string GetLastModified();

        void SetUrl(string value);

        string GetUrl();

        void SetDomain(string value);

        string GetDomain();

        void SetCookie(string value);

        string GetCookie();

        void SetExpando(bool value);

        bool GetExpando();

        void SetCharset(string value);

        string GetCharset();

        void SetDefaultCharset(string value);

        string GetDefaultCharset();

        string GetMimeType();

        string GetFileSize();

        string GetFileCreatedDate();

        string GetFileModifiedDate();

        string GetFileUpdatedDate();

        string GetSecurity();

        string GetProtocol();

        string GetNameProperty();

        int Write(
            [In]
            [MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_EMPTY)]
            object[] values);

        int WriteLine(
            [In]
            [MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_EMPTY)]
            object[] values);

        [return: MarshalAs(UnmanagedType.Interface)]
        object Open(string url, object name, object features, object replace);

        void Close();

        void Clear();

        bool QueryCommandSupported(string commandId);

        bool QueryCommandEnabled(string commandId);

        bool QueryCommandState(string commandId);

        bool QueryCommandIndeterm(string commandId);

        string QueryCommandText(string commandId);

        object QueryCommandValue(string commandId);

        bool ExecCommand(string commandId, bool showUi, object value);

        bool ExecCommandShowHelp(string commandId);

        BrowserFeatures.IHTMLElement CreateElement(string tagName);

        void SetOnHelp(object value);

        object GetOnHelp();

        void SetOnClick(object value);

        object GetOnClick();

        void SetOnDoubleClick(object value);

        object GetOnDoubleClick();

        void SetOnKeyUp(object value);

        object GetOnKeyUp();

        void SetOnKeyDown(object value);

        object GetOnKeyDown();

        void SetOnKeyPress(object value);

        object GetOnKeyPress();

        void SetOnMouseUp(object value);

        object GetOnMouseUp();

        void SetOnMouseDown(object value);

        object GetOnMouseDown();

        void SetOnMouseMove(object value);

        object GetOnMouseMove();

        void SetOnMouseOut(object value);

        object GetOnMouseOut();

        void SetOnMouseOver(object value);

        object GetOnMouseOver();

        void SetOnReadyStateChange(object value);

        object GetOnReadyStateChange();

        void SetOnAfterUpdate(object value);

        object GetOnAfterUpdate();

        void SetOnRowExit(object value);

        object GetOnRowExit();

        void SetOnRowEnter(object value);

        object GetOnRowEnter();

        void SetOnDragStart(object value);

        object GetOnDragStart();

        void SetOnSelectStart(object value);

        object GetOnSelectStart();

        BrowserFeatures.IHTMLElement ElementFromPoint(int x, int y);

        [return: MarshalAs(UnmanagedType.Interface)]
        BrowserFeatures.IHTMLWindow2 GetParentWindow();

        [return: MarshalAs(UnmanagedType.Interface)]
        object GetStyleSheets();

        void SetOnBeforeUpdate(object value);

        object GetOnBeforeUpdate();

        void SetOnErrorUpdate(object value);

        object GetOnErrorUpdate();

        string ToStringValue();

        [return: MarshalAs(UnmanagedType.Interface)]
        object CreateStyleSheet(string url, int index);
    }


    [SuppressUnmanagedCodeSecurity]
    [ComVisible(true)]
    [Guid("3050F69A-98B5-11CF-BB82-00AA00BDCE0B")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    internal interface IHTMLDocument4 {
        void Focus();

        bool HasFocus();

        void SetOnSelectionChange(object value);

        object GetOnSelectionChange();

        object GetNamespaces();

        object CreateDocumentFromUrl(string url, string options);

        void SetMedia(string value);

        string GetMedia();

        object CreateEventObject([In] [Optional] ref object eventObject);

        bool FireEvent(string eventName, [In] [Optional] ref object eventObject);

        object CreateRenderStyle(string type);

        void SetOnControlSelect(object value);

        object GetOnControlSelect();

        string GetUrlUnencoded();
    }


    [SuppressUnmanagedCodeSecurity]
    [ComVisible(true)]
    [Guid("3050f5da-98b5-11cf-bb82-00aa00bdce0b")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IHTMLDOMNode {
        int GetNodeType();

        BrowserFeatures.IHTMLDOMNode GetParentNode();

        bool HasChildNodes();

        BrowserFeatures.IHTMLDOMChildrenCollection GetChildNodes();

        object GetAttributes();

        BrowserFeatures.IHTMLDOMNode InsertBefore(BrowserFeatures.IHTMLDOMNode newChild, object refChild);

        BrowserFeatures.IHTMLDOMNode RemoveChild(BrowserFeatures.IHTMLDOMNode oldChild);

        BrowserFeatures.IHTMLDOMNode ReplaceChild(BrowserFeatures.IHTMLDOMNode newChild, BrowserFeatures.IHTMLDOMNode oldChild);

        BrowserFeatures.IHTMLDOMNode CloneNode(bool deep);

        BrowserFeatures.IHTMLDOMNode RemoveNode(bool deep);

        BrowserFeatures.IHTMLDOMNode SwapNode(BrowserFeatures.IHTMLDOMNode otherNode);

        BrowserFeatures.IHTMLDOMNode ReplaceNode(BrowserFeatures.IHTMLDOMNode replacement);

        BrowserFeatures.IHTMLDOMNode AppendChild(BrowserFeatures.IHTMLDOMNode newChild);

        string GetNodeName();

        void SetNodeValue(object value);

        object GetNodeValue();

        BrowserFeatures.IHTMLDOMNode GetFirstChild();

        BrowserFeatures.IHTMLDOMNode GetLastChild();

        BrowserFeatures.IHTMLDOMNode GetPreviousSibling();

        BrowserFeatures.IHTMLDOMNode GetNextSibling();
    }


    [SuppressUnmanagedCodeSecurity]
    [Guid("3050F1FF-98B5-11CF-BB82-00AA00BDCE0B")]
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    internal interface IHTMLElement {
        void SetAttribute(string name, object value, int flags);

        object GetAttribute(string name, int flags);

        bool RemoveAttribute(string name, int flags);

        void SetClassName(string value);

        string GetClassName();

        void SetId(string value);

        string GetId();

        string GetTagName();

        BrowserFeatures.IHTMLElement GetParentElement();

        BrowserFeatures.IHTMLStyle GetStyle();

        void SetOnHelp(object value);

        object GetOnHelp();

        void SetOnClick(object value);

        object GetOnClick();

        void SetOnDoubleClick(object value);

        object GetOnDoubleClick();

        void SetOnKeyDown(object value);

        object GetOnKeyDown();

        void SetOnKeyUp(object value);

        object GetOnKeyUp();

        void SetOnKeyPress(object value);

        object GetOnKeyPress();

        void SetOnMouseOut(object value);

        object GetOnMouseOut();

        void SetOnMouseOver(object value);

        object GetOnMouseOver();

        void SetOnMouseMove(object value);

        object GetOnMouseMove();

        void SetOnMouseDown(object value);

        object GetOnMouseDown();

        void SetOnMouseUp(object value);

        object GetOnMouseUp();

        [return: MarshalAs(UnmanagedType.Interface)]
        BrowserFeatures.IHTMLDocument2 GetDocument();

        void SetTitle(string value);

        string GetTitle();

        void SetLanguage(string value);

        string GetLanguage();

        void SetOnSelectStart(object value);

        object GetOnSelectStart();

        void ScrollIntoView(object alignToTop);

        bool Contains(BrowserFeatures.IHTMLElement child);

        int GetSourceIndex();

        object GetRecordNumber();

        void SetLang(string value);

        string GetLang();

        int GetOffsetLeft();

        int GetOffsetTop();

        int GetOffsetWidth();

        int GetOffsetHeight();

        [return: MarshalAs(UnmanagedType.Interface)]
        BrowserFeatures.IHTMLElement GetOffsetParent();

        void SetInnerHtml(string value);

        string GetInnerHtml();

        void SetInnerText(string value);

        string GetInnerText();

        void SetOuterHtml(string value);

        string GetOuterHtml();

        void SetOuterText(string value);

        string GetOuterText();

        void InsertAdjacentHtml(string where, string html);

        void InsertAdjacentText(string where, string text);

        BrowserFeatures.IHTMLElement GetParentTextEdit();

        bool GetIsTextEdit();

        void Click();

        [return: MarshalAs(UnmanagedType.Interface)]
        object GetFilters();

        void SetOnDragStart(object value);

        object GetOnDragStart();

        string ToStringValue();

        void SetOnBeforeUpdate(object value);

        object GetOnBeforeUpdate();

        void SetOnAfterUpdate(object value);

        object GetOnAfterUpdate();

        void SetOnErrorUpdate(object value);

        object GetOnErrorUpdate();

        void SetOnRowExit(object value);

        object GetOnRowExit();

        void SetOnRowEnter(object value);

        object GetOnRowEnter();

        void SetOnDatasetChanged(object value);

        object GetOnDatasetChanged();

        void SetOnDataAvailable(object value);

        object GetOnDataAvailable();

        void SetOnDatasetComplete(object value);

        object GetOnDatasetComplete();

        void SetOnFilterChange(object value);

        object GetOnFilterChange();

        [return: MarshalAs(UnmanagedType.Interface)]
        BrowserFeatures.IHTMLDOMChildrenCollection GetChildren();

        [return: MarshalAs(UnmanagedType.IDispatch)]
        object GetAll();
    }


    [Guid("3050f434-98b5-11cf-bb82-00aa00bdce0b")]
    [ComVisible(true)]
    [SuppressUnmanagedCodeSecurity]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    internal interface IHTMLElement2 {
        string GetScopeName();

        void SetCapture(bool containerCapture);

        void ReleaseCapture();

        void SetOnLoseCapture(object value);

        object GetOnLoseCapture();

        string ComponentFromPoint(int x, int y);

        void DoScroll(object action);

        void SetOnScroll(object value);

        object GetOnScroll();

        void SetOnDrag(object value);

        object GetOnDrag();

        void SetOnDragEnd(object value);

        object GetOnDragEnd();

        void SetOnDragEnter(object value);

        object GetOnDragEnter();

        void SetOnDragOver(object value);

        object GetOnDragOver();

        void SetOnDragLeave(object value);

        object GetOnDragLeave();

        void SetOnDrop(object value);

        object GetOnDrop();

        void SetOnBeforeCut(object value);

        object GetOnBeforeCut();

        void SetOnCut(object value);

        object GetOnCut();

        void SetOnBeforeCopy(object value);

        object GetOnBeforeCopy();

        void SetOnCopy(object value);

        object GetOnCopy();

        void SetOnBeforePaste(object value);

        object GetOnBeforePaste();

        void SetOnPaste(object value);

        object GetOnPaste();

        object GetCurrentStyle();

        void SetOnPropertyChange(object value);

        object GetOnPropertyChange();

        object GetClientRects();

        object GetBoundingClientRect();

        void SetExpression(string propertyName, string expression, string language);

        object GetExpression(string propertyName);

        bool RemoveExpression(string propertyName);

        void SetTabIndex(int value);

        short GetTabIndex();

        void Focus();

        void SetAccessKey(string value);

        string GetAccessKey();

        void SetOnBlur(object value);

        object GetOnBlur();

        void SetOnFocus(object value);

        object GetOnFocus();

        void SetOnResize(object value);

        object GetOnResize();

        void Blur();

        void AddFilter(object filter);

        void RemoveFilter(object filter);

        int GetClientHeight();

        int GetClientWidth();

        int GetClientTop();

        int GetClientLeft();

        bool AttachEvent(string eventName, [In] [MarshalAs(UnmanagedType.IDispatch)] object handler);

        void DetachEvent(string eventName, [In] [MarshalAs(UnmanagedType.IDispatch)] object handler);

        object GetReadyState();

        void SetOnReadyStateChange(object value);

        object GetOnReadyStateChange();

        void SetOnRowsDelete(object value);

        object GetOnRowsDelete();

        void SetOnRowsInserted(object value);

        object GetOnRowsInserted();

        void SetOnCellChange(object value);

        object GetOnCellChange();

        void SetDir(string value);

        string GetDir();

        object CreateControlRange();

        int GetScrollHeight();

        int GetScrollWidth();

        void SetScrollTop(int value);

        int GetScrollTop();

        void SetScrollLeft(int value);

        int GetScrollLeft();

        void ClearAttributes();

        void MergeAttributes(object source);

        void SetOnContextMenu(object value);

        object GetOnContextMenu();

        [return: MarshalAs(UnmanagedType.Interface)]
        BrowserFeatures.IHTMLElement InsertAdjacentElement(string where,
            [In] [MarshalAs(UnmanagedType.Interface)] BrowserFeatures.IHTMLElement element);

        [return: MarshalAs(UnmanagedType.Interface)]
        BrowserFeatures.IHTMLElement ApplyElement([In] [MarshalAs(UnmanagedType.Interface)] BrowserFeatures.IHTMLElement element,
            string where);

        string GetAdjacentText(string where);

        string ReplaceAdjacentText(string where, string text);

        bool GetCanHaveChildren();

        int AddBehavior(string url, ref object factory);

        bool RemoveBehavior(int cookie);

        object GetRuntimeStyle();

        object GetBehaviorUrns();

        void SetTagUrn(string value);

        string GetTagUrn();

        void SetOnBeforeEditFocus(object value);

        object GetOnBeforeEditFocus();

        int GetReadyStateValue();

        [return: MarshalAs(UnmanagedType.Interface)]
        BrowserFeatures.IHTMLElementCollection GetElementsByTagName(string tagName);
    }


    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [Guid("3050f673-98b5-11cf-bb82-00aa00bdce0b")]
    [ComVisible(true)]
    [SuppressUnmanagedCodeSecurity]
    internal interface IHTMLElement3 {
        void MergeAttributes(object source, object options);

        bool GetIsMultiLine();

        bool GetCanHaveHtml();

        void SetOnLayoutComplete(object value);

        object GetOnLayoutComplete();

        void SetOnPage(object value);

        object GetOnPage();

        void SetInflateBlock(bool value);

        bool GetInflateBlock();

        void SetOnBeforeDeactivate(object value);

        object GetOnBeforeDeactivate();

        void SetActive();

        void SetContentEditable(string value);

        string GetContentEditable();

        bool GetIsContentEditable();

        void SetHideFocus(bool value);

        bool GetHideFocus();

        void SetDisabled(bool value);

        bool GetDisabled();

        bool GetIsDisabled();

        void SetOnMove(object value);

        object GetOnMove();

        void SetOnControlSelect(object value);

        object GetOnControlSelect();

        bool FireEvent(string eventName, object eventObject);

        void SetOnResizeStart(object value);

        object GetOnResizeStart();

        void SetOnResizeEnd(object value);

        object GetOnResizeEnd();

        void SetOnMoveStart(object value);

        object GetOnMoveStart();

        void SetOnMoveEnd(object value);

        object GetOnMoveEnd();

        void SetOnMouseEnter(object value);

        object GetOnMouseEnter();

        void SetOnMouseLeave(object value);

        object GetOnMouseLeave();

        void SetOnActivate(object value);

        object GetOnActivate();

        void SetOnDeactivate(object value);

        object GetOnDeactivate();

        bool DragDrop();

        int GetGlyphMode();
    }


    [SuppressUnmanagedCodeSecurity]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [Guid("3050F21F-98B5-11CF-BB82-00AA00BDCE0B")]
    [ComVisible(true)]
    internal interface IHTMLElementCollection {
        string ToStringValue();

        void SetLength(int value);

        int GetLength();

        [return: MarshalAs(UnmanagedType.Interface)]
        object GetNewEnum();

        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Item(object name, object index);

        [return: MarshalAs(UnmanagedType.Interface)]
        object Tags(object tagName);
    }


    [ComVisible(true)]
    [Guid("3050F5AB-98B5-11CF-BB82-00AA00BDCE0B")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [SuppressUnmanagedCodeSecurity]
    internal interface IHTMLDOMChildrenCollection {
        int GetLength();

        [return: MarshalAs(UnmanagedType.Interface)]
        object GetNewEnum();

        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Item(int index);
    }


    [Guid("FECEAAA2-8405-11CF-8BA1-00AA00476DA6")]
    [SuppressUnmanagedCodeSecurity]
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    internal interface IOmHistory {
        short GetLength();

        void Back();

        void Forward();

        void Go([In] ref object distance);
    }


    [ComVisible(true)]
    [Guid("FECEAAA5-8405-11CF-8BA1-00AA00476DA6")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [SuppressUnmanagedCodeSecurity]
    internal interface IOmNavigator {
        string GetAppCodeName();

        string GetAppName();

        string GetAppVersion();

        string GetUserAgent();

        bool JavaEnabled();

        bool TaintEnabled();

        object GetMimeTypes();

        object GetPlugins();

        bool GetCookieEnabled();

        object GetOpsProfile();

        string ToStringValue();

        string GetCpuClass();

        string GetSystemLanguage();

        string GetBrowserLanguage();

        string GetUserLanguage();

        string GetPlatform();

        int GetConnectionSpeed();

        bool GetOnLine();

        object GetUserProfile();
    }


    [SuppressUnmanagedCodeSecurity]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [Guid("3050F25A-98B5-11CF-BB82-00AA00BDCE0B")]
    [ComVisible(true)]
    internal interface IHTMLSelectionObject {
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object CreateRange();

        void Empty();

        void Clear();

        string GetSelectionType();
    }


    [ComVisible(true)]
    [SuppressUnmanagedCodeSecurity]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [Guid("3050F220-98B5-11CF-BB82-00AA00BDCE0B")]
    internal interface IHTMLTxtRange {
        string GetHtmlText();

        void SetText(string value);

        string GetText();

        [return: MarshalAs(UnmanagedType.Interface)]
        BrowserFeatures.IHTMLElement GetParentElement();

        [return: MarshalAs(UnmanagedType.Interface)]
        BrowserFeatures.IHTMLTxtRange Duplicate();

        bool InRange([In] [MarshalAs(UnmanagedType.Interface)] BrowserFeatures.IHTMLTxtRange range);

        bool IsEqual([In] [MarshalAs(UnmanagedType.Interface)] BrowserFeatures.IHTMLTxtRange range);

        void ScrollIntoView([In] [Optional] bool start);

        void Collapse([In] [Optional] bool start);

        bool Expand([In] string unit);

        int Move([In] string unit, [In] [Optional] int count);

        int MoveStart([In] string unit, [In] [Optional] int count);

        int MoveEnd([In] string unit, [In] [Optional] int count);

        void Select();

        void PasteHtml([In] string html);

        void MoveToElementText([In] [MarshalAs(UnmanagedType.Interface)] BrowserFeatures.IHTMLElement element);

        void SetEndPoint([In] string how,
            [In] [MarshalAs(UnmanagedType.Interface)] BrowserFeatures.IHTMLTxtRange sourceRange);

        int CompareEndPoints([In] string how,
            [In] [MarshalAs(UnmanagedType.Interface)] BrowserFeatures.IHTMLTxtRange sourceRange);

        bool FindText([In] string text, [In] [Optional] int count, [In] [Optional] int flags);

        void MoveToPoint([In] int x, [In] int y);

        string GetBookmark();

        bool MoveToBookmark([In] string bookmark);

        bool QueryCommandSupported([In] string commandId);

        bool QueryCommandEnabled([In] string commandId);

        bool QueryCommandState([In] string commandId);

        bool QueryCommandIndeterm([In] string commandId);

        string QueryCommandText([In] string commandId);

        [return: MarshalAs(UnmanagedType.Struct)]
        object QueryCommandValue([In] string commandId);

        bool ExecCommand([In] string commandId, [In] [Optional] bool showUi,
            [In]
            [Optional]
            [MarshalAs(UnmanagedType.Struct)]
            object value);

        bool ExecCommandShowHelp([In] string commandId);
    }

    [ComImport]
    [Guid("34A715A0-6587-11D0-924A-0020AFC7AC4D")]
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface DWebBrowserEvents2 {
        [DispId(102)]
        void StatusTextChange([In] string text);

        [DispId(108)]
        void ProgressChange([In] int progress, [In] int progressMax);

        [DispId(105)]
        void CommandStateChange([In] long command, [In] bool enable);

        [DispId(106)]
        void DownloadBegin();

        [DispId(104)]
        void DownloadComplete();

        [DispId(113)]
        void TitleChange([In] string text);

        [DispId(112)]
        void PropertyChange([In] string szProperty);

        [DispId(250)]
        void BeforeNavigate2([In] [MarshalAs(UnmanagedType.IDispatch)] object pDisp, [In] ref object URL,
            [In] ref object flags, [In] ref object targetFrameName, [In] ref object postData,
            [In] ref object headers, [In] [Out] ref bool cancel);

        [DispId(251)]
        void NewWindow2([In] [Out] [MarshalAs(UnmanagedType.IDispatch)] ref object pDisp,
            [In] [Out] ref bool cancel);

        [DispId(252)]
        void NavigateComplete2([In] [MarshalAs(UnmanagedType.IDispatch)] object pDisp, [In] ref object URL);

        [DispId(259)]
        void DocumentComplete([In] [MarshalAs(UnmanagedType.IDispatch)] object pDisp, [In] ref object URL);

        [DispId(253)]
        void OnQuit();

        [DispId(254)]
        void OnVisible([In] bool visible);

        [DispId(255)]
        void OnToolBar([In] bool toolBar);

        [DispId(256)]
        void OnMenuBar([In] bool menuBar);

        [DispId(257)]
        void OnStatusBar([In] bool statusBar);

        [DispId(258)]
        void OnFullScreen([In] bool fullScreen);

        [DispId(260)]
        void OnTheaterMode([In] bool theaterMode);

        [DispId(262)]
        void WindowSetResizable([In] bool resizable);

        [DispId(264)]
        void WindowSetLeft([In] int left);

        [DispId(265)]
        void WindowSetTop([In] int top);

        [DispId(266)]
        void WindowSetWidth([In] int width);

        [DispId(267)]
        void WindowSetHeight([In] int height);

        [DispId(263)]
        void WindowClosing([In] bool isChildWindow, [In] [Out] ref bool cancel);

        [DispId(268)]
        void ClientToHostWindow([In] [Out] ref long cx, [In] [Out] ref long cy);

        [DispId(269)]
        void SetSecureLockIcon([In] int secureLockIcon);

        [DispId(270)]
        void FileDownload([In] [Out] ref bool cancel);

        [DispId(271)]
        void NavigateError([In] [MarshalAs(UnmanagedType.IDispatch)] object pDisp, [In] ref object URL,
            [In] ref object frame, [In] ref object statusCode, [In] [Out] ref bool cancel);

        [DispId(225)]
        void PrintTemplateInstantiation([In] [MarshalAs(UnmanagedType.IDispatch)] object pDisp);

        [DispId(226)]
        void PrintTemplateTeardown([In] [MarshalAs(UnmanagedType.IDispatch)] object pDisp);

        [DispId(227)]
        void UpdatePageStatus([In] [MarshalAs(UnmanagedType.IDispatch)] object pDisp, [In] ref object nPage,
            [In] ref object fDone);

        [DispId(272)]
        void PrivacyImpactedStateChange([In] bool bImpacted);
    }
}

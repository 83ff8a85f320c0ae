/*
 * Declares the shared value types of the game and its GUI layer. These include a team enum and
 * enums for layout, alignment, markup, anchoring, gestures, tweening, mouse buttons, mobile
 * keyboards and language codes. It also declares event delegate types tagged with dfEventCategory,
 * and interfaces for observable values, data binding, input, control hosting, multi-render output
 * and touch input. Nothing here holds state or runs logic; only names, numeric values and
 * signatures are fixed. Enums marked System.Flags combine bitwise. The others are single choices
 * whose values follow declaration order unless set explicitly, so reordering members changes any
 * integer already stored or sent.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Red is 1, and Blue takes 2 by implicit numbering after Red. Undeclared is pinned at 0, so a
/// zero-initialized Team field or default(Team) reads as Undeclared, and (Team)2 is Blue. With no
/// access modifier, the enum is internal to its assembly.
/// </summary>
enum Team {  Red = 1, Blue, Undeclared = 0 }

/// <summary>
/// Defines the possible orientations that can be used by layout and 
/// display containers
/// </summary>
public enum dfControlOrientation
{
	/// <summary>
	/// Slider is horizontal, content flows left-to-right
	/// </summary>
	Horizontal,

	/// <summary>
	/// Slider is vertical, content flows top-to-bottom
	/// </summary>
	Vertical
}

/// <summary>
/// All vertical alignment modes for Label and RichTextLabel controls
/// </summary>
public enum dfVerticalAlignment
{
	/// <summary>
	/// Control contents are aligned with the top of the control
	/// </summary>
	Top,

	/// <summary>
	/// Control contents are aligned to the middle of the control
	/// </summary>
	Middle,

	/// <summary>
	/// Control contents are aligned with the bottom of the control
	/// </summary>
	Bottom
}

/// <summary>
/// All horizontal alignment modes for Label and RichTextLabel controls
/// </summary>
public enum dfMarkupTextAlign
{
	/// <summary>
	/// Aligns words left
	/// </summary>
	Left = 0,

	/// <summary>
	/// Aligns words right
	/// </summary>
	Right,

	/// <summary>
	/// Centers words
	/// </summary>
	Center,

	/// <summary>
	/// Justifies spacing between words
	/// </summary>
	Justify
}

/// <summary>
/// Defines the possible display modes that a markup block can exhibit
/// </summary>
public enum dfMarkupDisplayType
{
	/// <summary>
	/// Def: Any tags with display == inline will be inline elements
	/// </summary>
	inline = 0,

	/// <summary>
	/// As a block tag: Any tags with display == block will be block-level elements
	/// </summary>
	block,

	/// <summary>
	/// As a block tag: Any tags with display == list-item will be block-level elements, but with the list-style-image or marker preceding.
	/// </summary>
	listItem,

	/// <summary>
	/// As a block container tag: Any tags with display == inline-block will be an element that can contain blocks and other inline elements
	/// </summary>
	inlineBlock,

	/// <summary>
	/// As a block container tag: Any tags with display == table will be block-level table elements
	/// </summary>
	table,

	/// <summary>
	/// As a block container tag: Any tags with display == inline-table will be inline-level table elements
	/// </summary>
	inlineTable,

	/// <summary>
	/// As a component of a table: Any tags with display == table-row-group will contain rows of a table.
	/// </summary>
	tableRowGroup,

	/// <summary>
	/// As a component of a table: Any tags with display == table-header-group contain whatever rows of a table should be displayed at the top
	/// </summary>
	tableHeaderGroup,

	/// <summary>
	/// As a component of a table: Any tags with display == table-footer-group contain whatever rows of a table should be displayed at the bottom
	/// </summary>
	tableFooterGroup,

	/// <summary>
	/// As a component of a table: Any tags with display == table-row will contain cells
	/// </summary>
	tableRow,

	/// <summary>
	/// As a component of a table: Any tags with display == table-column-group will contain columns in a table
	/// </summary>
	tableColumnGroup,

	/// <summary>
	/// As a component of a table: Any tags with display == table-column will define columns in a table
	/// </summary>
	tableColumn,

	/// <summary>
	/// As a component of a table: Any tags with display == table-cell means the tags between will define cells in a table row
	/// </summary>
	tableCell,

	/// <summary>
	/// As a component of a table: Any tags with display == table-caption will define captions to be displayed below or above a table
	/// </summary>
	tableCaption,

	/// <summary>
	/// Def: Any tags with display == none simply won't be displayed, or rendered
	/// </summary>
	none,

	/// <summary>
	/// Def: Any tags with display == inherit means the tags will use the same value as it's parent
	/// </summary>
	inherit
}

/// <summary>
/// Defines the possible text decoration options for markup text
/// </summary>
public enum dfMarkupTextDecoration
{
	/// <summary>
	/// No text decoration
	/// </summary>
	None = 0,

	/// <summary>
	/// Adds an underline beneath text
	/// </summary>
	Underline,

	/// <summary>
	/// Adds an overline on top of text
	/// </summary>
	Overline,

	/// <summary>
	/// Adds a strikethrough in the middle of text
	/// </summary>
	LineThrough
}

/// <summary>
/// Invalid is 0, so a token type left at its default reads as Invalid rather than as a real token
/// kind.
/// </summary>
public enum dfMarkupTokenType
{
	Invalid = 0,
	Text,
	Whitespace,
	Newline,
	/// <summary>
	/// By declaration order Text is 1, Whitespace 2, Newline 3, StartTag 4 and EndTag 5. New kinds
	/// belong after EndTag so these values stay put.
	/// </summary>
	StartTag,
	EndTag
}

/// <summary>
/// Baseline is 0 and is therefore the default value, while None is 4. A field left unset reads as
/// Baseline, not None.
/// </summary>
public enum dfMarkupVerticalAlign
{
	/// <summary>
	/// Aligns the control with the baseline of its parent
	/// </summary>
	Baseline = 0,

	/// <summary>
	/// Aligns the control with the top of its parent
	/// </summary>
	Top,

	/// <summary>
	/// Aligns the control with the middle ofits parent
	/// </summary>
	Middle,

	/// <summary>
	/// Aligns the control with the bottom of its parent
	/// </summary>
	Bottom,

	/// <summary>
	/// Does not specify a vertical alignment
	/// </summary>
	None
}

#region Event delegates

/// <summary>
/// Event handler used to notify the client than an event of some type
/// has occurred for the given control.
/// </summary>
[dfEventCategory( "General" )]
public delegate void ControlCallbackHandler( dfControl control );

/// <summary>
/// Event handler used to communicate that a Child control has been 
/// added to or removed from the control's Controls collection.
/// </summary>
[dfEventCategory("Child Controls")]
public delegate void ChildControlEventHandler( dfControl container, dfControl child );

/// <summary>
/// Event notifier for when a value has changed value
/// </summary>
[dfEventCategory( "Properties" )]
public delegate void PropertyChangedEventHandler<T>( dfControl control, T value );

/// <summary>
/// Event notifier for when a value has changed value
/// </summary>
[dfEventCategory( "Properties" )]
public delegate void ValueChangedEventHandler<T>( object sender, T value );

/// <summary>
/// Event handler that passes additional information about a mouse event that has
/// been fired to the client
/// </summary>
[dfEventCategory( "Mouse Input" )]
public delegate void MouseEventHandler( dfControl control, dfMouseEventArgs mouseEvent );

/// <summary>
/// Event handler that passes additional information about a mouse event that has been fired
/// to the client
/// </summary>
[dfEventCategory( "Mouse Input" )]
public delegate void ControlMultiTouchEventHandler( dfControl control, dfTouchEventArgs touchData );

/// <summary>
/// Event handler that passes additional information about keyboard events
/// to the client
/// </summary>
[dfEventCategory("Keyboard Input")]
public delegate void KeyPressHandler(dfControl control, dfKeyEventArgs keyEvent);

/// <summary>
/// Event handler that passes additional information about a focus event that has
/// been fired to the client.
/// </summary>
[dfEventCategory( "Focus" )]
public delegate void FocusEventHandler( dfControl control, dfFocusEventArgs args );

/// <summary>
/// Event handler that communicates events related to dragging controls around
/// </summary>
[dfEventCategory( "Drag and Drop" )]
public delegate void DragEventHandler( dfControl control, dfDragEventArgs dragEvent );

#endregion

/// <summary>
/// Pairs a current value with a flag telling whether it changed. The interface sets no rule for
/// when the flag clears.
/// </summary>
public interface IObservableValue
{

	/// <summary>
	/// Typed as object, so any kind of value fits; callers cast to the type they expect.
	/// </summary>
	object Value { get; }

	/// <summary>
	/// Read-only here; implementers decide what counts as a change.
	/// </summary>
	bool HasChanged { get; }

}

/// <summary>
/// Interface that encapsulates the abstract part of getting all of the 
/// data needed in order to build a data-bound control value. This is mainly 
/// useful in testing environments, by way of Dependency Injection.
/// </summary>
public interface IDataBindingComponent
{

	/// <summary>
	/// Called when binding to the GUI control
	/// </summary>
	void Bind();

	/// <summary>
	/// Called when unbinding from the GUI control
	/// </summary>
	void Unbind();

}


/// <summary>
/// Defines an input adapter interface to get access to all input events
/// </summary>
/// <remarks>
/// This interface is mainly used in order to make it possible to implement a test 
/// harness that can inject mock calls to be recorded and played back in a test 
/// environment.
/// </remarks>
public interface IInputAdapter
{

	/// <summary>
	/// Determine whether a key was just pressed
	/// </summary>
	/// <param name="key">The key to test for</param>
	/// <returns>Returns TRUE if the key was just pressed, otherwise returns FALSE</returns>
	bool GetKeyDown( KeyCode key );

	/// <summary>
	/// Determine whether a key was released.
	/// </summary>
	/// <param name="key">Key to test for</param>
	/// <returns>Returns TRUE if the key was just released, otherwise returns FALSE</returns>
	bool GetKeyUp( KeyCode key );

	/// <summary>
	/// Retrieve the value of a virtual axis.
	/// </summary>
	/// <param name="axisName">Axis to retrieve value for</param>
	/// <returns>The current value of the axis</returns>
	float GetAxis( string axisName );

	/// <summary>
	/// Get the position of the mouse pointer
	/// </summary>
	/// <returns>Returns the position of the mouse pointer</returns>
	Vector2 GetMousePosition();

	/// <summary>
	/// Get whether a mouse button is currently pressed down
	/// </summary>
	/// <param name="button">Button to query</param>
	/// <returns>Returns TRUE if the mouse button is pressed, else FALSE</returns>
	bool GetMouseButton( int button );

	/// <summary>
	/// Get whether a mouse button has just been pressed
	/// </summary>
	/// <param name="button">Button to query</param>
	/// <returns>Returns TRUE if the button just pressed, else FALSE</returns>
	bool GetMouseButtonDown( int button );

	/// <summary>
	/// Get whether a mouse button was just released
	/// </summary>
	/// <param name="button">Button to query</param>
	/// <returns>Returns TRUE if the button was just released, else FALSE</returns>
	bool GetMouseButtonUp( int button );

}


#region Interface IDFControlHost

/// <summary>
/// Interface IDFControlHost
/// </summary>
public interface IDFControlHost
{

	/// <summary>
	/// The constraint limits T to dfControl or a subclass, and the result comes back typed as T, so
	/// callers need no cast.
	/// </summary>
	T AddControl<T>() where T : dfControl;

	/// <summary>
	/// Takes the control type at run time with no compile-time constraint, and returns the base
	/// dfControl type.
	/// </summary>
	dfControl AddControl( Type ControlType );

	/// <summary>
	/// Takes an existing control instance instead of a type and returns nothing.
	/// </summary>
	void AddControl( dfControl child );

	/// <summary>
	/// Takes a GameObject prefab and returns the resulting dfControl.
	/// </summary>
	dfControl AddPrefab( UnityEngine.GameObject prefab );

}

#endregion

#region Interface IDFMultiRender

/// <summary>
/// Defines a method for returning multiple render data objects from a control
/// </summary>
public interface IDFMultiRender
{

	/// <summary>
	/// The result is a dfList of dfRenderData, so one call can yield any number of render data
	/// objects, including none.
	/// </summary>
	dfList<dfRenderData> RenderMultiple();

}

#endregion

#region Interface ITouchInputSource

/// <summary>
/// Defines a method for retrieving touch and multi-touch input from an input device
/// </summary>
public interface IDFTouchInputSource
{

	/// <summary>
	/// Gets a count of the number of touches on the input device
	/// </summary>
	int TouchCount { get; }

	/// <summary>
	/// Gets a collection of touch events captured by the input device
	/// </summary>
	IList<dfTouchInfo> Touches { get; }

	/// <summary>
	/// Update is called whenever Unity performs an Update
	/// </summary>
	void Update();

	/// <summary>
	/// Retrieves the touch event data for the touch at the specified index
	/// </summary>
	/// <param name="index">The index of the touch data to retrieve</param>
	/// <returns></returns>
	dfTouchInfo GetTouch( int index );

}

#endregion

#region Gestures

/// <summary>
/// The constraint ties each handler to one dfGestureBase subtype, so the handler receives that
/// gesture type directly without casting.
/// </summary>
public delegate void dfGestureEventHandler<T>(T gesture) where T : dfGestureBase;

/// <summary>
/// Every value is given explicitly, from 0 to 6, so stored or compared integers don't depend on
/// member order. None, at 0, is the default.
/// </summary>
public enum dfGestureState
{
	None		= 0,
	Possible	= 1,
	Began		= 2,
	Changed		= 3,
	Ended		= 4,
	Cancelled	= 5,
	/// <summary>
	/// Failed is 6, the highest value; a new state needs a number above it to avoid clashing.
	/// </summary>
	Failed		= 6
}

#endregion

#region Defining various enums used by this library

/// <summary>
/// The hotspot offset for a mouse pointer when using texture-based
/// pointers.
/// </summary>
public enum dfPivotPoint 
{

	/// <summary>
	/// Nine points laid out in three rows of three and numbered row by row from TopLeft 0 to
	/// BottomRight 8. For example, MiddleCenter is 4, which is row 1 times 3 plus column 1.
	/// </summary>
	TopLeft = 0,
	TopCenter,
	TopRight,

	MiddleLeft,
	MiddleCenter,
	MiddleRight,

	/// <summary>
	/// The bottom row is 6, 7 and 8, so row = value / 3 and column = value % 3; BottomCenter 7
	/// gives row 2, column 1.
	/// </summary>
	BottomLeft,
	BottomCenter,
	BottomRight

}

/// <summary>
/// Determines how the control scales to match its container
/// </summary>
[System.Flags]
public enum dfAnchorStyle
{
	/// <summary>Anchored to the top of the parent container</summary>
	Top					= 0x00000001,

	/// <summary>Anchored to the bottom of the parent container</summary>
	Bottom				= 0x00000002,

	/// <summary>Anchored to the left of the parent container</summary>
	Left				= 0x00000004,

	/// <summary>Anchored to the right of the parent container</summary>
	Right				= 0x00000008,

	/// <summary>Anchored to all four sides of the parent container</summary>
	All					= Top | Bottom | Left | Right,

	/// <summary>Horizontally centered within the parent container</summary>
	CenterHorizontal	= 0x00000040,

	/// <summary>Vertically centered within the parent container</summary>
	CenterVertical		= 0x00000080,

	/// <summary>
	/// Proportional uses its own bit, 0x100, so it combines with edge anchors: Left | Proportional
	/// is 0x104. All is 0x0F, the four edge bits only, so it includes neither the centering bits
	/// 0x40 and 0x80 nor this one.
	/// </summary>
	Proportional		= 0x00000100,

	/// <summary>
	/// None is 0, so a bitwise AND test against it always gives zero; None is only detectable by
	/// comparing the whole value for equality.
	/// </summary>
	None = 0
}

/// <summary>
/// Defines the various drag and drop states that are possible
/// </summary>
public enum dfDragDropState
{

	/// <summary>No drag occurring</summary>
	None,

	/// <summary>A drag operation is occurring, waiting for a drop</summary>
	Dragging,

	/// <summary>Drag and Drop operation accepted by a potential target</summary>
	Dropped,

	/// <summary>Drag and Drop was denied by the target</summary>
	Denied,

	/// <summary>
	/// Takes 4 by declaration order after Denied at 3, with CancelledNoTarget at 5.
	/// </summary>
	Cancelled,

	CancelledNoTarget

}

/// <summary>
/// Determines the type of intersection between two areas
/// </summary>
public enum dfIntersectionType
{
	/// <summary>
	/// None is 0 and is therefore the default, ahead of Inside at 1 and Intersecting at 2.
	/// </summary>
	None,
	Inside,
	Intersecting
}

/// <summary>
/// None is 0, so a scale mode left unset leaves text unaffected by control or screen size.
/// </summary>
public enum dfTextScaleMode
{

	/// <summary>
	/// Text elements will be unaffected by the scale of the 
	/// control or resolution of the screen.
	/// </summary>
	None,

	/// <summary>
	/// Scales the text as the size of the control increases or 
	/// decreases.
	/// </summary>
	ControlSize,

	/// <summary>
	/// Scales the text when the screen resolution changes, so 
	/// that the text will be in the proper normalized size as 
	/// the control size in pixels changes
	/// </summary>
	ScreenResolution

}

/// <summary>
/// Each flip has its own bit, so FlipHorizontal | FlipVertical is 0x03 and sets both.
/// </summary>
[System.Flags]
public enum dfSpriteFlip
{
	/// <summary>
	/// None is 0; a flip field left at its default sets no flip bit.
	/// </summary>
	None = 0,
	FlipHorizontal = 0x01,
	FlipVertical = 0x02
}

public enum dfProgressFillMode
{
	/// <summary>
	/// Stretch is 0 and is therefore the default fill mode.
	/// </summary>
	Stretch = 0,
	Fill
}

/// <summary>
/// The direction that the fill bar expands
/// </summary>
public enum dfFillDirection 
{
	/// <summary>
	/// Horizontal is 0 and is therefore the default direction.
	/// </summary>
	Horizontal = 0,
	Vertical
}

#endregion

#region Tweening enums

/// <summary>
/// Both values are explicit, so Forward stays 0 and Reverse stays 1 whatever order the members are
/// written in.
/// </summary>
public enum dfPlayDirection
{
	/// <summary>Play from start to end</summary>
	Forward = 0,

	/// <summary>Play from end to start</summary>
	Reverse = 1
}

/// <summary>
/// Values are explicit; Once is 0, so a loop type left unset reads as Once.
/// </summary>
public enum dfTweenLoopType
{
	/// <summary>Play once</summary>
	Once = 0,

	/// <summary>Play repeatedly</summary>
	Loop = 1,

	/// <summary>Play back and forth</summary>
	PingPong = 2
}

/// <summary>
/// Handlers receive the dfTweenPlayableBase that raised the notification as the sender argument.
/// </summary>
[dfEventCategory("Animation Events")]
public delegate void TweenNotification( dfTweenPlayableBase sender );

#endregion

/// <summary>
/// Each button has its own bit, so several can be held at once: Left | Middle is 0x05.
/// </summary>
[System.Flags]
public enum dfMouseButtons
{
	/// <summary>
	/// None is 0 and means no button; checking for it takes an equality test, not a bit test.
	/// </summary>
	None = 0,
	Left = 0x01,
	Right = 0x02,
	Middle = 0x04
}
/// <summary>
/// Defines the acceptable values for the DefaultKeyboardType property.
/// </summary>
public enum dfMobileKeyboardTrigger
{
	/// <summary>
	/// iOS keyboards will be triggered manually (usually via a call to Focus())
	/// </summary>
	Manual,

	/// <summary>
	/// iOS keyboards will be triggered automatically when the textbox gains focus
	/// </summary>
	ShowOnFocus,

	/// <summary>
	/// iOS keyboards will be triggered automatically when the textbox is clicked
	/// </summary>
	ShowOnClick
}
/// <summary>
/// None is 0, and each other member takes the next integer in declaration order, so AB is 1, AA is
/// 2 and EN is 37. The list is not in alphabetical order, and a member inserted anywhere but the
/// end shifts the value of every member after it.
/// </summary>
public enum dfLanguageCode
{
	None = 0,
	AB,
	AA,
	AF,
	SQ,
	AM,
	AR,
	AN,
	HY,
	AS,
	AE,
	AY,
	AZ,
	BA,
	EU,
	BE,
	BN,
	BH,
	BI,
	BS,
	BR,
	BG,
	MY,
	CA,
	CH,
	CE,
	ZH,
	CU,
	CV,
	KW,
	CO,
	HR,
	CS,
	DA,
	DV,
	NL,
	DZ,
	EN,
	EO,
	ET,
	FO,
	FJ,
	FI,
	FR,
	GD,
	GL,
	KA,
	DE,
	EL,
	GN,
	GU,
	HT,
	HA,
	HE,
	HZ,
	HI,
	HO,
	HU,
	IS,
	IO,
	ID,
	IA,
	IE,
	IU,
	IK,
	GA,
	IT,
	JA,
	JV,
	KL,
	KN,
	KS,
	KK,
	KM,
	KI,
	RW,
	KY,
	KV,
	KO,
	KJ,
	KU,
	LO,
	LA,
	LV,
	LI,
	LN,
	LT,
	LB,
	MK,
	MG,
	MS,
	ML,
	MT,
	GV,
	MI,
	MR,
	MH,
	MO,
	MN,
	NA,
	NV,
	ND,
	NR,
	NG,
	NE,
	SE,
	NO,
	NB,
	NN,
	NY,
	OC,
	OR,
	OM,
	OS,
	PI,
	PA,
	FA,
	PL,
	PT,
	PS,
	QU,
	RM,
	RO,
	RN,
	RU,
	SM,
	SG,
	SA,
	SC,
	SH,
	SR,
	SN,
	II,
	SD,
	SI,
	SK,
	SL,
	SO,
	ST,
	ES,
	SU,
	SW,
	SS,
	SV,
	TL,
	TY,
	TG,
	TA,
	TT,
	TE,
	TH,
	BO,
	TI,
	TO,
	TS,
	TN,
	TR,
	TK,
	TW,
	UG,
	UK,
	UR,
	UZ,
	VI,
	VO,
	WA,
	CY,
	FY,
	WO,
	XH,
	YI,
	YO,
	ZA,
	/// <summary>
	/// ZU closes the list at 173, so a code appended after it would take 174.
	/// </summary>
	ZU
}

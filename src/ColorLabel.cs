/*
 * Prefixes text with a bracketed hex colour code picked from a small colour enum, so a label can
 * show it in that colour.
 */
using UnityEngine;

public class ColorLabel
{
	public enum EColor
	{
		eWhite=0,
		eRed,
		eGreen,
		eBlue,
		eYellow,
		eGray,
	}
	public static string GetColorText( EColor color, string text )
	{
		string colorCode = "FFFFFF";
		
		switch( color ){
		case EColor.eRed:		colorCode = "FF2633";			break;
		case EColor.eGreen:		colorCode = "5CFF61";			break;
		case EColor.eBlue:		colorCode = "0000FF";			break;
		case EColor.eYellow:	colorCode = "FFE678";	break;
		case EColor.eGray:		colorCode = "A5A5A5";			break;
		// White returns the text as is, with no prefix, and any enum value the switch does not
		// list keeps the default code.
		case EColor.eWhite:		return text;
		}
		
		return GetColorText( colorCode, text );
	}
	
	public static string GetColorText( string colorCode, string text )
	{
		return "[" + colorCode + "]" + text;
	}
}

/*
 * Defines alignment choices for captions and lines, plus a combinable set of hotkey modifier keys.
 */
using System;
using System.Windows.Forms;

namespace QuickFileLocker
{
 public enum CaptionOrizontalAlign
 {
  Left,
  Center,
  Right
 };
 public enum LineVerticalAlign
 {
  Top,
  Middle,
  Bottom
 };

 /// <summary>
 /// Each modifier is its own bit, so combinations are ORed together; Alt plus Shift gives 5.
 /// </summary>
 [Flags()]
 public enum ModifierKeys : uint
 {
  None = 0,
  Alt = 1,
  Control = 2,
  Shift = 4,
  Win = 8,
 }
}

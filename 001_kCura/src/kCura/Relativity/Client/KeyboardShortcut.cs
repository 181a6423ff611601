using System.Linq;
using System.Text;
using System.Runtime.Serialization;

namespace kCura.Relativity.Client
{
	/// <summary>
	/// A class that is used to describe a typical keyboard shortcut.
	/// </summary>
	[DataContract(Namespace = "http://services.kcura.com/Relativity.SDK/03/2012")]
	public class KeyboardShortcut
	{
		#region Enums

		/// <summary>
		/// The character key used in the keyboard shortcut.
		/// </summary>
		public enum KeyboardShortcutKey
		{
			/// <summary>
			/// Denotes an invalid value.
			/// </summary>
			[EnumMember]
			Invalid = 0,
			/// <summary>
			/// The 0 key.
			/// </summary>
			[EnumMember]
			Number0 = (int)'0',
			/// <summary>
			/// Denotes the 1 key.
			/// </summary>
			[EnumMember]
			Number1 = (int)'1',
			/// <summary>
			/// Denotes the 2 key.
			/// </summary>
			[EnumMember]
			Number2 = (int)'2',
			/// <summary>
			/// Denotes the 3 key.
			/// </summary>
			[EnumMember]
			Number3 = (int)'3',
			/// <summary>
			/// Denotes the 4 key.
			/// </summary>
			[EnumMember]
			Number4 = (int)'4',
			/// <summary>
			/// Denotes the 5 key.
			/// </summary>
			[EnumMember]
			Number5 = (int)'5',
			/// <summary>
			/// Denotes the 6 key.
			/// </summary>
			[EnumMember]
			Number6 = (int)'6',
			/// <summary>
			/// Denotes the 7 key.
			/// </summary>
			[EnumMember]
			Number7 = (int)'7',
			/// <summary>
			/// Denotes the 8 key.
			/// </summary>
			[EnumMember]
			Number8 = (int)'8',
			/// <summary>
			/// Denotes the 9 key.
			/// </summary>
			[EnumMember]
			Number9 = (int)'9',
			/// <summary>
			/// Denotes the uppercase A key.
			/// </summary>
			[EnumMember]
			A = (int)'A',
			/// <summary>
			/// Denotes the uppercase B key.
			/// </summary>
			[EnumMember]
			B = (int)'B',
			/// <summary>
			/// Denotes the uppercase C key.
			/// </summary>
			[EnumMember]
			C = (int)'C',
			/// <summary>
			/// Denotes the uppercase D key.
			/// </summary>
			[EnumMember]
			D = (int)'D',
			/// <summary>
			/// Denotes the uppercase E key.
			/// </summary>
			[EnumMember]
			E = (int)'E',
			/// <summary>
			/// Denotes the uppercase F key.
			/// </summary>
			[EnumMember]
			F = (int)'F',
			/// <summary>
			/// Denotes the uppercase G key.
			/// </summary>
			[EnumMember]
			G = (int)'G',
			/// <summary>
			/// Denotes the uppercase H key.
			/// </summary>
			[EnumMember]
			H = (int)'H',
			/// <summary>
			/// Denotes the uppercase I key.
			/// </summary>
			[EnumMember]
			I = (int)'I',
			/// <summary>
			/// Denotes the uppercase J key.
			/// </summary>
			[EnumMember]
			J = (int)'J',
			/// <summary>
			/// Denotes the uppercase K key.
			/// </summary>
			[EnumMember]
			K = (int)'K',
			/// <summary>
			/// Denotes the uppercase L key.
			/// </summary>
			[EnumMember]
			L = (int)'L',
			/// <summary>
			/// Denotes the uppercase M key.
			/// </summary>
			[EnumMember]
			M = (int)'M',
			/// <summary>
			/// Denotes the uppercase N key.
			/// </summary>
			[EnumMember]
			N = (int)'N',
			/// <summary>
			/// Denotes the uppercase O key.
			/// </summary>
			[EnumMember]
			O = (int)'O',
			/// <summary>
			/// Denotes the uppercase P key.
			/// </summary>
			[EnumMember]
			P = (int)'P',
			/// <summary>
			/// Denotes the uppercase Q key.
			/// </summary>
			[EnumMember]
			Q = (int)'Q',
			/// <summary>
			/// Denotes the uppercase R key.
			/// </summary>
			[EnumMember]
			R = (int)'R',
			/// <summary>
			/// Denotes the uppercase S key.
			/// </summary>
			[EnumMember]
			S = (int)'S',
			/// <summary>
			/// Denotes the uppercase T key.
			/// </summary>
			[EnumMember]
			T = (int)'T',
			/// <summary>
			/// Denotes the uppercase U key.
			/// </summary>
			[EnumMember]
			U = (int)'U',
			/// <summary>
			/// Denotes the uppercase V key.
			/// </summary>
			[EnumMember]
			V = (int)'V',
			/// <summary>
			/// Denotes the uppercase W key.
			/// </summary>
			[EnumMember]
			W = (int)'W',
			/// <summary>
			/// Denotes the uppercase X key.
			/// </summary>
			[EnumMember]
			X = (int)'X',
			/// <summary>
			/// Denotes the uppercase Y key.
			/// </summary>
			[EnumMember]
			Y = (int)'Y',
			/// <summary>
			/// Denotes the uppercase Z key.
			/// </summary>
			[EnumMember]
			Z = (int)'Z',
			/// <summary>
			/// Denotes the Keypad down arrow key.
			/// </summary>
			[EnumMember]
			DownArrow = 0x28,
			/// <summary>
			/// Denotes the Keypad End key.
			/// </summary>
			[EnumMember]
			End = 0x23,
			/// <summary>
			/// Denotes the Keypad Home key.
			/// </summary>
			[EnumMember]
			Home = 0x24,
			/// <summary>
			/// Denotes the Keypad left key.
			/// </summary>
			[EnumMember]
			LeftArrow = 0x25,
			/// <summary>
			/// Denotes the Keypad Page Down key.
			/// </summary>
			[EnumMember]
			PageDown = 0x22,
			/// <summary>
			/// Denotes the Keypad Page Up key.
			/// </summary>
			[EnumMember]
			PageUp = 0x21,
			/// <summary>
			/// Denotes the Return key.
			/// </summary>
			[EnumMember]
			Return = 0x0D,
			/// <summary>
			/// Denotes the Keypad right key.
			/// </summary>
			[EnumMember]
			RightArrow = 0x27,
			/// <summary>
			/// Denotes the Space key.
			/// </summary>
			[EnumMember]
			Space = 32,
			/// <summary>
			/// Denotes the Keypad up arrow key.
			/// </summary>
			[EnumMember]
			UpArrow = 0x26
		}
		#endregion

		#region Data Members

		/// <summary>
		/// A flag indicating whether the SHIFT key is part of the shortcut.
		/// </summary>
		[DataMember(IsRequired = true)]
		public bool Shift { get; set; }

		/// <summary>
		/// A flag indicating whether the CTRL key is part of the shortcut.
		/// </summary>
		[DataMember(IsRequired = true)]
		public bool Ctrl { get; set; }

		/// <summary>
		/// A flag indicating whether the ALT key is part of the shortcut.
		/// </summary>
		[DataMember(IsRequired = true)]
		public bool Alt { get; set; }

		/// <summary>
		/// The key that is pressed as part of the shortcut.
		/// </summary>
		[DataMember(IsRequired = true)]
		public KeyboardShortcutKey Key { get; set; }

		#endregion

		/// <summary>
		/// Modifiers are always written Alt, Ctrl, Shift in that order, whatever order the
		/// constructor got them; for example Ctrl and Shift with key A give "Ctrl+Shift+A".
		/// </summary>
		public override string ToString()
		{
			StringBuilder builder = new StringBuilder();
			if (this.Alt)
			{
				builder.Append("Alt+");
			}
			if (this.Ctrl)
			{
				builder.Append("Ctrl+");
			}
			if (this.Shift)
			{
				builder.Append("Shift+");
			}

			// The enum name is written, so digit keys appear as "Number0" and a value outside the
			// enum prints as its number.
			builder.Append(this.Key.ToString());
			return builder.ToString();
		}
        #region "Constructors/Destructors"
        /// <summary>
        /// Creates a new KeyboardShortcut
        /// </summary>
        /// <param name="ctrl">A flag indicating if the keyboard shortcut must have the CTRL key pressed as part of the shortcut.</param>
        /// <param name="alt">A flag indicating if the keyboard shortcut must have the ALT key pressed as part of the shortcut.</param>
        /// <param name="shift">A flag indicating if the keyboard shortcut must have the SHIFT key pressed as part of the shortcut.</param>
        /// <param name="key">The value for the key that should also be pressed.</param>
        public KeyboardShortcut(bool ctrl, bool alt, bool shift, KeyboardShortcutKey key)
        {
            // The parameter order is ctrl, alt, shift, which differs from the order ToString
            // prints.
            this.Ctrl = ctrl;
            this.Alt = alt;
            this.Shift = shift;
            this.Key = key;
        }

        /// <summary>
        /// Creates an empty KeyboardShortcut
        /// </summary>
        public KeyboardShortcut()
        {
            
        }
        #endregion
    }
}

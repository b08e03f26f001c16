/*
 * Shared CSV settings. Delimiter and Quote read and write slots 0 and 1 of SpecialChars, so
 * changing either one also changes the array that subclasses see. Slots 2 and 3 hold CR and LF.
 */
namespace Noodle.Gdpr.Localization
{
    public abstract class CsvFileCommon
    {
        protected char[] SpecialChars = new[] {',', '"', '\r', '\n'};

        public char Delimiter
        {
            get { return SpecialChars[DelimiterIndex]; }
            set { SpecialChars[DelimiterIndex] = value; }
        }

        public char Quote
        {
            get { return SpecialChars[QuoteIndex]; }
            set { SpecialChars[QuoteIndex] = value; }
        }

        private const int DelimiterIndex = 0;
        private const int QuoteIndex = 1;

        protected CsvFileCommon() { }
    }
}

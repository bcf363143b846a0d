/*
 * Wraps a general status event so its string extensions can be read as named error fields, with
 * positions 0 through 4 giving classification, numeric internal code, hex code, name and
 * description. Each getter returns an empty string for a missing or unreadable entry, or zero for
 * the numeric code, instead of throwing.
 */
using System;
using System.Globalization;
using SeltaNia.API;

namespace SeltaNia.Odtc
{
    public class OdtcStatusEventArgs : StatusEventArgs
    {
        public string ErrorClassification
        {
            get
            {
                try
                {
                    return EventDescription.Extensions[0];
                }
                catch (Exception)
                {
                    return "";
                }
            }
        }

        public int InternalErrorCode
        {
            get
            {
                // Null description or extensions are checked here; a missing index or a
                // non-numeric string is still caught below, so "12" gives 12 and "abc" gives 0.
                if (EventDescription?.Extensions != null)
                {
                    try
                    {
                        return System.Convert.ToInt32(EventDescription.Extensions[1], CultureInfo.InvariantCulture);
                    }
                    catch (Exception)
                    {
                    }
                }
                return 0;
            }
        }

        public string InternalErrorCodeHex
        {
            get
            {
                try
                {
                    return EventDescription.Extensions[2];
                }
                catch (Exception)
                {
                    return "";
                }
            }
        }

        public string ErrorName
        {
            get
            {
                try
                {
                    return EventDescription.Extensions[3];
                }
                catch (Exception)
                {
                    return "";
                }
            }
        }

        public string ErrorDescription
        {
            get
            {
                try
                {
                    return EventDescription.Extensions[4];
                }
                catch (Exception)
                {
                    return "";
                }
            }
        }

        public static OdtcStatusEventArgs Empty
        {
            get { return new OdtcStatusEventArgs(); }
        }

	    /// <summary>
	    /// Private, so outside code cannot build an instance without an event; Empty uses it.
	    /// </summary>
	    private OdtcStatusEventArgs()
	    {
	    }
	    

	    internal OdtcStatusEventArgs(StatusEventArgs sea)
	    {
			// Copies device, description and return value from the given event; a null argument
			// throws rather than leaving those fields empty.
			if(sea == null) throw new ArgumentNullException(nameof(sea));

		    Device = sea.Device;
		    EventDescription = sea.EventDescription;
		    ReturnValue = sea.ReturnValue;
	    }
    }
}

/*
 * Builds an outgoing message from a ContactInfo. The recipient is picked by the trial flag from
 * two resource strings, the subject and body are derived from the info, and an optional list of
 * attachment names can be added.
 */
using System.Collections.Generic;

using SelroLia.Licensing.Common.Contracts;
using SelroLia.Licensing.Properties;

namespace SelroLia.Licensing.Contracts;

class Letter
{
    public List<string> Attached { get; private set; } = [];

    public Letter(ContactInfo info)
    {
        To = info.IsForTrial ? Resources.TrialActivationEmail : Resources.ActivationEmail;
        Subject = info.ToLetterSubject();
        Body = info.ToLetterContent();
    }

    public Letter(ContactInfo info, IEnumerable<string> attached) : this(info)
    {
        // The chained constructor runs first, so To, Subject and Body are already set. The spread
        // builds a new list that replaces the empty default.
        Attached = [.. attached];
    }

    public string To { get; set; }
    public string Subject { get; set; }
    public string Body { get; set; }
}

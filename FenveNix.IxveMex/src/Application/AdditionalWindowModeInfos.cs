/*
 * Declares an empty class with no fields, properties or methods.
 */
using System.Xml.Serialization;

namespace FenveNix.IxveMex.Application
{
    class AdditionalWindowModeInfos
    {
    }
}

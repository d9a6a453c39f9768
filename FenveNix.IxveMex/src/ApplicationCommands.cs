/*
 * Turns image load and export requests into pipe-separated command strings such as
 * "APPLICATION|Action=LoadImage|Source=Clipboard|CmdID=7". Each one takes a fresh ID from the
 * remote API's GetNextCommandID, passes the string to CollectDataForWelmeVan, and returns the ID
 * that was written as CmdID.
 */
using System;

namespace FenveNix.IxveMex
{
    public class ApplicationCommands
    {
        /// <summary>
        /// Set once by the constructor; every command goes through this instance.
        /// </summary>
        private IxveMexRemoteAPI m_remoteAPI = null;
        
        public ApplicationCommands(IxveMexRemoteAPI remoteAPI)
        {
            m_remoteAPI = remoteAPI;
        }

        public Int32 LoadImageFromClipBoard()
        {
            int ID = m_remoteAPI.GetNextCommandID();
             m_remoteAPI.CollectDataForWelmeVan("APPLICATION|Action=LoadImage|Source=Clipboard|CmdID=" + ID.ToString());
             return ID;
        }

        public Int32 LoadImageFromFile(String filename)
        {
            // Surrounding spaces are removed before the name is placed in the string. A null
            // filename throws here, before a command ID is taken.
            filename = filename.Trim();
            int ID = m_remoteAPI.GetNextCommandID();
         
             m_remoteAPI.CollectDataForWelmeVan("APPLICATION|Action=LoadImage|Source=File|Filename=" + filename + "|CmdID=" + ID.ToString());
             return ID;
        }

        public Int32 ExportImageToClipBoard()
        {
            int ID = m_remoteAPI.GetNextCommandID();
          
            m_remoteAPI.CollectDataForWelmeVan("APPLICATION|Action=ExportImage|Destination=Clipboard|CmdID=" + ID.ToString());
            return ID;
        }

        public Int32 ExportImageToBitmap(String filename)
        {
            // Trimmed, so " a.bmp " is sent as "Filename=a.bmp".
            filename = filename.Trim();
            int ID = m_remoteAPI.GetNextCommandID();
           
             m_remoteAPI.CollectDataForWelmeVan("APPLICATION|Action=ExportImage|Destination=Bitmapfile|Filename=" + filename + "|CmdID=" + ID.ToString());
             return ID;
        }

        public Int32 ExportImageToStandAloneApplication(String filename)
        {
            // Trimming happens before the ID is taken, so a throw here uses up no ID.
            filename = filename.Trim();
            int ID = m_remoteAPI.GetNextCommandID();
         
             m_remoteAPI.CollectDataForWelmeVan("APPLICATION|Action=ExportImage|Destination=StandAloneApplication|Filename=" + filename + "|CmdID=" + ID.ToString());
             return ID;
        }
    }
}

/*
 * Builds application-level commands and hands them to the remote API object. Each public method
 * calls ThrowExceptionIfNotProVersion and draws a fresh number from GetNextCommandID. It then
 * assembles a '|'-separated text that starts with APPLICATION, carries an Action tag and ends with
 * CmdID=<number>, and passes it to CollectDataForWelmeVan. The method returns that same number to
 * the caller. SetAdditionalInfos also mirrors the lines into the locally held ApplicationData list
 * before sending them.
 */
namespace FenveNix.IxveMex.Application
{
    public class ApplicationCommands
    {
        private IxveMexRemoteAPI m_remoteAPI = null;

        public ApplicationCommands(IxveMexRemoteAPI remoteAPI)
        {
            m_remoteAPI = remoteAPI;
        }

        public int LoadImageFromClipBoard()
        {
            m_remoteAPI.ThrowExceptionIfNotProVersion();
            // The ID is drawn only after the version check, so if that check throws, no command
            // number is consumed.
            int CommandID = m_remoteAPI.GetNextCommandID();
            m_remoteAPI.CollectDataForWelmeVan(
                "APPLICATION|" +
                "Action=LoadImage|" +
                "Source=Clipboard|" +
                "CmdID=" + CommandID.ToString());
            return CommandID;
        }
        public int LoadImageFromFile(string filename)
        {
            m_remoteAPI.ThrowExceptionIfNotProVersion();
            // Trimming and replacing '|' with '_' keeps the filename from splitting into extra
            // tags, so ' a|b.png ' is sent as 'Filename=a_b.png'; a null filename throws at Trim.
            filename = filename.Trim().Replace('|', '_');

            int CommandID = m_remoteAPI.GetNextCommandID();
            m_remoteAPI.CollectDataForWelmeVan(
                "APPLICATION|" +
                "Action=LoadImage|" +
                "Source=File|" +
                "Filename=" + filename + "|" +
                "CmdID=" + CommandID.ToString());
            return CommandID;
        }
        public enum eExportToClipboardFormat
        {
            Complete,
            OnlyMeasureInstruments
        }
        public int ExportImageToClipBoard(eExportToClipboardFormat ExportToClipboardFormat)
        {
            m_remoteAPI.ThrowExceptionIfNotProVersion();
            int CommandID = m_remoteAPI.GetNextCommandID();
            // A value that matches neither case sends nothing, yet the ID drawn above is still
            // returned.
            switch (ExportToClipboardFormat)
            {
                case eExportToClipboardFormat.Complete:
                    m_remoteAPI.CollectDataForWelmeVan(
                        "APPLICATION|" +
                        "Action=ExportImage|" +
                        "Destination=Clipboard|" +
                        "CmdID=" + CommandID.ToString());
                    break;
                case eExportToClipboardFormat.OnlyMeasureInstruments:
                    // Same text as the Complete case plus the OnlyMeasureInstruments=true tag.
                    m_remoteAPI.CollectDataForWelmeVan(
                        "APPLICATION|" +
                        "Action=ExportImage|" +
                        "Destination=Clipboard|" +
                        "OnlyMeasureInstruments=true|" +
                        "CmdID=" + CommandID.ToString());
                    break;
            }
            return CommandID;
        }
        public int ExportImageToBitmap(string filename)
        {
            m_remoteAPI.ThrowExceptionIfNotProVersion();
            filename = filename.Trim().Replace('|', '_');
            int CommandID = m_remoteAPI.GetNextCommandID();
            m_remoteAPI.CollectDataForWelmeVan(
                "APPLICATION|" +
                "Action=ExportImage|" +
                "Destination=Bitmapfile|" +
                "Filename=" + filename + "|" +
                "CmdID=" + CommandID.ToString());
            return CommandID;
        }

        public int SetAdditionalInfos(ApplicationData.eAdditionalInfoPosition section, string[] text)
        {

            // These two loops resize the local list for this section to exactly text.Length
            // entries, padding with empty strings or dropping entries from the end, so the copy
            // below can overwrite every slot by index.
            while (m_remoteAPI.ApplicationData().AdditionalInfos[(int)section].Count < text.Length)
            {
                m_remoteAPI.ApplicationData().AdditionalInfos[(int)section].Add("");
            }
            while (m_remoteAPI.ApplicationData().AdditionalInfos[(int)section].Count > text.Length)
            {
                m_remoteAPI.ApplicationData().AdditionalInfos[(int)section].RemoveAt(
                    m_remoteAPI.ApplicationData().AdditionalInfos[(int)section].Count - 1);
            }
            for (int ii = 0; ii < text.Length; ii++)
            {
                m_remoteAPI.ApplicationData().AdditionalInfos[(int)section][ii] = text[ii];
            }



            // The local list has already been changed here, so if this call throws, the local copy
            // still holds the new lines.
            m_remoteAPI.ThrowExceptionIfNotProVersion();
            string sectionChar = "";
            // The first digit is the column (1 left, 2 right) and the second is the row (1 top, 2
            // bottom); a value matching no case leaves the code empty.
            switch (section)
            {
                case ApplicationData.eAdditionalInfoPosition.LeftTop:
                    sectionChar = "1_1";
                    break;
                case ApplicationData.eAdditionalInfoPosition.RightTop:
                    sectionChar = "2_1";
                    break;
                case ApplicationData.eAdditionalInfoPosition.LeftBottom:
                    sectionChar = "1_2";
                    break;
                case ApplicationData.eAdditionalInfoPosition.RightBottom:
                    sectionChar = "2_2";
                    break;
            }

            int CommandID = m_remoteAPI.GetNextCommandID();
            string arguments = "AdditionalInfosCount_" + sectionChar + "=" + text.Length.ToString();
            // Lines are numbered from 1 and any '|' becomes '_'; a null line is appended as empty
            // text. RightTop with {"a","b|c"} gives
            // AdditionalInfosCount_2_1=2|AdditionalInfos_2_1_1=a|AdditionalInfos_2_1_2=b_c.
            for (int ii = 0; ii < text.Length; ii++)
            {
                string line = text[ii] == null ? null : text[ii].Replace('|', '_');
                arguments += "|AdditionalInfos_" + sectionChar + "_" + (ii + 1).ToString() + "=" + line;
            }
            m_remoteAPI.CollectDataForWelmeVan(
                "APPLICATION|" +
                "Action=ChangeAdditionalInfos|" +
                arguments + "|" +

                "CmdID=" + CommandID.ToString());
            return CommandID;
        }
    }
}

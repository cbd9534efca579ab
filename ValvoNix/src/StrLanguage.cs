/*
 * Declares one enum of named keys, grouped on each line by a shared prefix.
 */
namespace ValvoNix {
    /// <summary>
    /// Members take implicit values in declaration order, so WelS_About is 0 and BMS_ServerAddr is
    /// 4; inserting or reordering a member shifts every later value.
    /// </summary>
    public enum StrLanguage {
        WelS_About, WelS_Title, WelS_CopyRight, WelS_ImportBook,
        BMS_ServerAddr, BMS_CheckUpdates, BMS_SyncAll, BMS_DeleteAll, BMS_ReturnMain,
        BMS_CheckInfo, BMS_SysncInfo, BMS_NetErrorMsg, BMS_DownloadMsg, BMS_BLP_Del, BMS_BLP_Sync,
        RSS_addLabelPart1, RSS_addLabelPart2, RSS_addLabelPart22,
        SS_PreviewText, SS_ReadBackground, SS_BackImage, SS_BackColor, SS_Settings, SS_ResetDefault,
        SS_OK, SS_FontStyle, SS_FontSize, SS_FontColor, SS_FontName,
        HSP_LR, HSP_Updown, HSP_LeftRight, HSP_Anlog, HSP_Tri, HSP_Round, HSP_Sq, HSP_Cross, HSP_Title,
        HSP_TouchLeft, HSP_TouchRight, ED_Return,ED_Notification,CPD_OK,CPD_Cancel,CPD_R,CPD_G,CPD_B,
        BLD_ClearLabel,BLD_Rturn, BLD_CurrnetLabel, BLLP_JumpTo, BISP_Choose, BSP_Loading,
        /// <summary>
        /// AD_contact, the last member, is 56, giving 57 values in all.
        /// </summary>
        AD_Return,AD_Version,AD_Instroction,AD_contact

    };
}

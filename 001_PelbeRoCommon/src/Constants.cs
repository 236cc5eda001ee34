/*
 * Holds fixed values used across the program and the licence agreement text. Each licence type has
 * a display name and an animal group number, and most also have a GUID string. GetEULA assembles
 * the agreement as one HTML document for display.
 */
using System.Text;

namespace PelbeRo.Common
{    
    public static class Constants
    {
        /// <summary>
        /// Each licence type is a group of constants sharing a prefix: an ID, a display name and an
        /// animal group number, all stored as strings. The ID and group number are compared as
        /// text, not parsed.
        /// </summary>
        public const string LicenceType_AbattoirID = "52232F7A-0DB3-4EE5-A614-C5E682FEBD6A";
        public const string LicenceType_Abattoir = "Abattoir";
        /// <summary>
        /// Group "1" is shared by the abattoir and livestock types, so a group number alone cannot
        /// tell those two apart.
        /// </summary>
        public const string LicenceType_AbattiorAnimalGroupID = "1";
        
        public const string LicenceType_LivestockID = "2AB69B49-A6A2-447A-B635-68BDE16E22C1";
        public const string LicenceType_Livestock = "Livestock";        
        public const string LicenceType_LivestockAnimalGroupID = "1";
        
        /// <summary>
        /// Microchip has a name and a group but no ID constant, and its group "4" is the same as
        /// the birds group.
        /// </summary>
        public const string LicenceType_Microchip = "Microchip";
        public const string LicenceType_MicrochipAnimalGroupID = "4";

        public const string LicenceType_CompanionID = "57BDA6F3-7C61-4031-9E14-02ED8C32683D";
        public const string LicenceType_Companion = "Companion";
        public const string LicenceType_CompanionAnimalGroupID = "3";

        public const string LicenceType_WildlifeID = "C53537E9-0BFE-4E23-BCBD-4ED0487CE3F3";
        public const string LicenceType_Wildlife = "Wildlife";
        public const string LicenceType_WildlifeAnimalGroupID = "2";

        public const string LicenceType_BirdsID = "3472903B-C5A0-49A9-85D6-40B7251AB880";
        /// <summary>
        /// This display name contains an ampersand, so it must be escaped wherever it is placed
        /// into HTML or XML.
        /// </summary>
        public const string LicenceType_Birds = "Birds & Exotic";
        public const string LicenceType_BirdsAnimalGroupID = "4";

        public const string LicenceType_OstrichID = "496E05A1-8BA1-487B-9E41-1CB0152DB558";
        public const string LicenceType_Ostrich = "Ostrich";
        public const string LicenceType_OstrichAnimalGroupID = "5";

        /// <summary>
        /// A display entry for choosing to load a new licence, rather than a real licence type with
        /// an ID or group.
        /// </summary>
        public const string LicenceType_LoadLicence = "(Load new licence)";

        /// <summary>
        /// Menu paths start with a backslash so they can be appended directly to a directory path
        /// that has no trailing separator. The Menu* variants name separate XML files from the
        /// plain names.
        /// </summary>
        public const string Menu_Abattoir = "\\Menus\\Abattoir.xml";
        public const string Menu_AbattoirClient = "\\Menus\\AbattoirClient.xml";
        public const string Menu_Livestock = "\\Menus\\Livestock.xml";
        public const string Menu_MenuAbattoir = "\\Menus\\MenuAbattoir.xml";
        public const string Menu_MenuAbattoirClient = "\\Menus\\MenuAbattoirClient.xml";
        public const string Menu_MenuLivestock = "\\Menus\\MenuLivestock.xml";

        /// <summary>
        /// Builds the agreement with a StringBuilder and returns it wrapped in html and body tags.
        /// The text includes a centred heading paragraph, two introductory paragraphs, and then the
        /// numbered clauses. The line breaks and list items are inline HTML, so the result is meant
        /// for a control that renders HTML rather than plain text.
        /// </summary>
        public static string GetEULA()
        {
            StringBuilder buf = new StringBuilder();
            buf.Append("<p align='center'><b>END USER LICENSE AGREEMENT: FENSALIX RANGE OF SOFTWARE</b><br/><br/>");
            buf.Append("<b>PLEASE READ THE TERMS AND CONDITIONS OF THIS END USER LICENSE AGREEMENT (THE 'EULA') CAREFULLY.</b><br/><br/></p>");
            buf.Append("If you do not agree, do not install or use the product and destroy / return all copies in your possession. <br/><br/>");
            buf.Append("If you are installing the PelbeRo® software for individual, personal use, you are accepting and agreeing to be legally bound to the terms of this agreement as an individual. If you are installing the software for a legal entity, you are accepting and agreeing to be legally bound to the terms of this agreement on behalf of your company and each of the officers, directors, employees and agents thereof and references to 'you' in this agreement shall include all such individuals and entities.<br/><br/>");
            buf.Append("This EULA is a legal agreement between you and FENSALIX Traceability Management Software CC, and/or its legal successors, hereinafter referred to as FENSALIX Traceability Management Software CC. FENSALIX Traceability Management Software CC owns all right, title and interest in the FENSALIX range of Software, and you are licensed to use the following FENSALIX Software: PelbeRo®<br/><br/>");
            buf.Append("The indicated software will hereinafter be referred to as the Product. All FENSALIX products are protected by copyright law and international treaties. The Product, which includes computer software and may include associated media, printed materials, 'online' or electronic documentation, and Internet-based services, is thus proprietary and confidential and is licensed for use, but not sold, to you. <br/><br/>");
            // The ordered list opened here numbers the clauses automatically, from grant of
            // licence through to general provisions. The br tags between items add extra spacing,
            // and the list is closed just before the document is wrapped.
            buf.Append("<ol><li>GRANT OF LICENSE. FENSALIX Traceability Management Software CC grants you the following rights provided that you comply with all terms and conditions of this EULA: ");        
            buf.Append("<br/><b>Installation and use:</b> ");
            buf.Append("You may install, use, access, display and run multiple installations of the Product. Software updates will be provided from time to time as required by FENSALIX Traceability Management Software CC. The use of this program is only authorized for use with the ");        
            // The red bold font tag uses legacy HTML attributes, so the renderer must support them
            // for the emphasis to show.
            buf.Append("<font color='red'><b>FENSALIXTags ( Visual / Electronic ), FENSALIXMicrochip authorization code</b></font>. ");
            buf.Append("No unmarked, alternate numbered tags or false numbered tags may be used with the PelbeRo® software program. All the FENSALIXTags linked to this software are populated on the FENSALIX database server. False entry, or use of non-PelbeRo linked tags will result in legal prosecution for fraudulent transgression. The onus of following up on treatments, reminders, etc. remain the sole responsibility of the user.");
            buf.Append("<br/><b>Reservation of Rights:</b>");
            buf.Append(" FENSALIX Traceability Management Software CC reserves all rights not expressly granted to you in this EULA.</li><br/>");
            buf.Append("<li>LIMITATION ON REVERSE ENGINEERING, DECOMPILATION, AND DISASSEMBLY. You may not reverse engineer, decompile, or disassemble the Product, except and only to the extent that it is expressly permitted by applicable law notwithstanding this limitation. </li><br/>");
            buf.Append("<li>TERMINATION. Without prejudice to any other rights, FENSALIX Traceability Management Software CC may cancel this EULA if you do not abide by the terms and conditions of this EULA, in which matter you must return the entire Product and all of its component parts.</li><br/>");
            buf.Append("<li>DESCRIPTION OF OTHER RIGHTS AND LIMITATIONS. Consent to Use of Data. You agree that FENSALIX Traceability Management Software CC and its affiliates may collect and use technical information and data gathered in any manner as part of the product support services provided to you, if any, related to the Product. FENSALIX Traceability Management Software CC may use this information solely to improve our products and services or to provide customized services or technologies to you. FENSALIX Traceability Management Software CC may disclose this information to others, but not in a form that personally identifies you. FENSALIX Traceability Management Software CC, FENSALIX may provide you with marketing information, news, and information of relevance to the animals that are potentially managed through the FENSALIX range of Software. This service may also include other services such as product procurement through the Software, advertising of animals and related products.</li><br/>");
            buf.Append("<li>NOT FOR RESALE SOFTWARE. All products identified as FENSALIX Traceability Management Software CC and or FENSALIX software may not be sold, resold, transferred or used for any purpose other than in terms of the accompanying rental agreement.</li><br/>");
            buf.Append("<li>No warranty, expressed or implied, is given.</li><br/>");
            buf.Append("<li>You are not entitled to any damages; there is no warranty or condition of title, quiet enjoyment, quiet possession, and correspondence to description or non-infringement with regard to the product.</li><br/>");
            buf.Append("<li>EXCLUSION OF INCIDENTAL, CONSEQUENTIAL AND CERTAIN OTHER DAMAGES. In no event shall FENSALIX Traceability Management Software CC or its suppliers or service providers be liable for any special, incidental, punitive, indirect, or consequential damages whatsoever (including, but not limited to, damages for loss of profits or confidential or other information, for business interruption, for personal injury, for loss of privacy, for failure to meet any duty including of good faith or of reasonable care, for negligence, and for any other pecuniary or other loss whatsoever) arising out of or in any way related to the use of or inability to use the product, the provision of or failure to provide support or other services, information, software, and related content through the product or otherwise arising out of the use of the product, or otherwise under or in connection with any provision of this EULA, even in the event of the fault, tort (including negligence), strict liability, breach of contract or breach of warranty of FENSALIX Traceability Management Software CC or any supplier, and even if FENSALIX Traceability Management Software CC or any supplier has been advised of the possibility of such damages.</li><br/>");
            buf.Append("<li>LIMITATION OF LIABILITY AND REMEDIES. Notwithstanding any damages that you might incur for any reason whatsoever (including, without limitation, all damages referenced above and all direct or general damages), the entire liability of FENSALIX Traceability Management Software CC and any of its suppliers or service providers under any provision of this EULA and your exclusive remedy for all of the foregoing (except for any remedy of repair or replacement elected by FENSALIX Traceability Management Software CC with respect to any breach of the Limited Warranty) shall be limited to the greater of the amount actually paid by you for the Product or R 1.00 (ZAR). The foregoing limitations, shall apply to the maximum extent permitted by any applicable law, even if any remedy fails its essential purpose.</li><br/>");
            buf.Append("<li>ENTIRE AGREEMENT. This EULA (including any addendum or amendment to this EULA which is included with the Product) together with the rental/purchase agreement, forms the entire agreement between you and FENSALIX Traceability Management Software CC relating to the Product and the support services (if any) and they supersede all prior or contemporaneous oral or written communications, proposals and representations with respect to the Product or any other subject matter covered by this EULA. If the extent of the terms of any FENSALIX Traceability Management Software CC policies or programs for support services conflict with the terms of this EULA, the terms of this EULA shall control.</li><br/>");
            buf.Append("<li>GENERAL. This EULA will be governed by the laws of South Africa. Any actions brought by either party to this EULA to enforce rights created by or related to this EULA will be brought in the appropriate venue in the courts of the South Africa. You acknowledge that any misuse or threatened misuse of the Product will cause immediately irreparable harm to FENSALIX Traceability Management Software CC for which there is no adequate remedy at law. Accordingly, you agree that FENSALIX Traceability Management Software CC shall be entitled to immediate and permanent injunctive relief from a court of competent jurisdiction in the event of such breach or threatened breach. Nothing herein shall limit FENSALIX Traceability Management Software CC's right to any remedies at law. No failure or delay of any party to exercise any right or remedy hereunder shall operate as a waiver thereof. No waiver of any breach of any provision of this EULA shall be effective unless made in writing, identified in such writing by the parties as a waiver with specific reference to this Section, and signed by the party alleged to have waived.</li><br/>");
            buf.Append("</ol>");            
            return "<html><body>" + buf.ToString() + "</body></html>";            
        }
    }
}

/*
 * Declares a reader contract that extends IReader with one event per item kind (calendar, contact,
 * task, note, journal, distribution list) and two groups of methods. List methods take GetParams
 * plus an array of IDs, or one folder ID, and return a uint. Single-item methods take GetParams
 * plus one ID and return the item type that matches that ID.
 */
using TORTEZA.Reader;
using TORTEZA.MailExaminerCommon;
using TORTEZA.SysMessagingItems;

namespace TORTEZA.Reader.Reader2
{
    /// <summary>
    /// Handler signature for eventDistListFound; the other event delegate types used below are not
    /// declared in this file.
    /// </summary>
    public delegate void DistributionListFound(TORTEZA.SysMessagingItems.DistListItem p_objDistList);
    
    /// <summary>
    /// Implementers must supply every inherited IReader member as well as the members below.
    /// </summary>
    public interface IReader2:IReader
    {
        //Events
        event CalendarFound eventCalendarFound;
        event ContactFound eventContactFound;
        event TaskFound eventTaskFound;
        event NoteFound eventNoteFound;
        event JournalFound eventJournalFound;
        event DistributionListFound eventDistListFound;
        
        //Methods
        uint GetContactList(GetParams p_objGetParams, TORTEZA.SysMessagingItems.ContactID[] p_objContactIDs);
        uint GetCalendarList(GetParams p_objGetParams, TORTEZA.SysMessagingItems.AppointmentID[] p_objCalendarIDs);
        uint GetNoteList(GetParams p_objGetParams, TORTEZA.SysMessagingItems.NoteID[] p_objNotesIDs);
        uint GetTaskList(GetParams p_objGetParams, TORTEZA.SysMessagingItems.TaskID[] p_objTaskIDs);
        uint GetJournalList(GetParams p_objGetParams, TORTEZA.SysMessagingItems.JournalID[] p_objJournalIDs);
        uint GetMailList(GetParams p_objGetParams, TORTEZA.SysMessagingItems.MailID[] p_objMailId);
        /// <summary>
        /// The array holds DistributionListID values despite the parameter name.
        /// </summary>
        uint GetDistributionItemsList(GetParams p_objGetParams, TORTEZA.SysMessagingItems.DistributionListID[] p_objMailId);
        /// <summary>
        /// Unlike the other list methods, this takes a single FolderID rather than an array.
        /// </summary>
        uint GetFolderItems(GetParams p_objGetParams, TORTEZA.SysMessagingItems.FolderID p_objFolderIds);

        /// <summary>
        /// Each single-item getter pairs one ID type with its matching item type, for example
        /// JournalID with JournalItem.
        /// </summary>
        TORTEZA.SysMessagingItems.JournalItem GetJournal(GetParams p_objGetParams,TORTEZA.SysMessagingItems.JournalID p_objJournalID);
        TORTEZA.SysMessagingItems.NoteItem GetNote(GetParams p_objGetParams,TORTEZA.SysMessagingItems.NoteID p_objNoteID);         
        TORTEZA.SysMessagingItems.TaskItem GetTask(GetParams p_objGetParams,TORTEZA.SysMessagingItems.TaskID p_objTaskID);        
        TORTEZA.SysMessagingItems.ContactItem GetContact(GetParams p_objGetParams,TORTEZA.SysMessagingItems.ContactID p_objContactID);     
        TORTEZA.SysMessagingItems.AppointmentItem GetCalendar(GetParams p_objGetParams,TORTEZA.SysMessagingItems.AppointmentID p_objCalendarID);
        TORTEZA.SysMessagingItems.DistListItem GetDistributionList(GetParams p_objGetParams,TORTEZA.SysMessagingItems.DistributionListID p_objDistributionListID);
        TORTEZA.SysMessagingItems.Mail GetMail(GetParams p_objGetParams,TORTEZA.SysMessagingItems.MailID p_objMailId);
    }
}

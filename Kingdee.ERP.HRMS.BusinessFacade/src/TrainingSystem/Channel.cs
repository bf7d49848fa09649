/*
 * Represents a training channel as a handle that holds only its id. Every property read or write
 * goes straight to ChannelDBInfo or ChannelDBUpdate with no caching. Static factories create
 * handles, list channels by code, and add or delete channels.
 */
using System;

using Kingdee.ERP.HRMS.DataAccess.TrainingSystemDB;

namespace Kingdee.ERP.HRMS.BusinessFacade.TrainingSystem
{
    public class Channel
    {
        private Guid m_id;

        /// <summary>
        /// The constructor is private, so instances come only from GetChannel and AddChannel, which
        /// never wrap Guid.Empty.
        /// </summary>
        private Channel(Guid id)
        {
            this.m_id = id;
        }

        public Guid ID
        {
            get { return this.m_id; }
        }

        public string Title
        {
            get
            {
                ChannelDBInfo info = new ChannelDBInfo();
                return info.GetTitle(m_id);
            }
            set
            {
                ChannelDBUpdate update = new ChannelDBUpdate();
                update.SetTitle(m_id, value);
            }
        }

        /// <summary>
        /// The property is backed by the data layer's GetCategory and SetCategory, which carry the
        /// category id.
        /// </summary>
        public Guid CategoryID
        {
            get
            {
                ChannelDBInfo info = new ChannelDBInfo();
                return info.GetCategory(m_id);
            }
            set
            {
                ChannelDBUpdate update = new ChannelDBUpdate();
                update.SetCategory(m_id, value);
            }
        }

        /// <summary>
        /// The stored category id is resolved through ProjectCategory to its name, so each read
        /// costs two lookups.
        /// </summary>
        public string Category
        {
            get
            {
                return ProjectCategory.GetProjectCategory(this.CategoryID).Category;
            }
        }

        public string Content
        {
            get
            {
                ChannelDBInfo info = new ChannelDBInfo();
                return info.GetContent(m_id);
            }
            set
            {
                ChannelDBUpdate update = new ChannelDBUpdate();
                update.SetContent(m_id, value);
            }
        }

        public string UrlPath
        {
            get
            {
                ChannelDBInfo info = new ChannelDBInfo();
                return info.GetUrlPath(m_id);
            }
            set
            {
                ChannelDBUpdate update = new ChannelDBUpdate();
                update.SetUrlPath(m_id, value);
            }
        }

        /// <summary>
        /// Builds a script call that opens the stored path under DataDocument/. For example, a
        /// UrlPath of a.doc gives window.open('DataDocument/a.doc').
        /// </summary>
        public string strUrlPath
        {
            get
            {
                string urlPath = "window.open('DataDocument/" + UrlPath + "')";
                return urlPath;
            }
        }

        public DateTime PublishTime
        {
            get
            {
                ChannelDBInfo info = new ChannelDBInfo();
                return info.GetPublishTime(m_id);
            }
            set
            {
                ChannelDBUpdate update = new ChannelDBUpdate();
                update.SetPublishTime(m_id, value);
            }
        }

        /// <summary>
        /// Only Guid.Empty maps to null. A non-empty id yields a handle without any existence
        /// check.
        /// </summary>
        public static Channel GetChannel(Guid id)
        {
            if (id == Guid.Empty)
            {
                return null;
            }

            return new Channel(id);
        }

        public static ChannelCollection GetChannels(string code)
        {
            ChannelDBInfo info = new ChannelDBInfo();
            return new ChannelCollection(info.GetChannels(code));
        }

        /// <summary>
        /// A handle is returned for the id the insert produced, or null if that id is Guid.Empty.
        /// </summary>
        public static Channel AddChannel(string title, string code)
        {
            ChannelDBUpdate update = new ChannelDBUpdate();
            return GetChannel(update.AddChannel(title, code));
        }

        /// <summary>
        /// Existing handles keep their id after this call, because they hold nothing else.
        /// </summary>
        public static void DeleteChannel(Guid id)
        {
            ChannelDBUpdate update = new ChannelDBUpdate();
            update.DeleteChannel(id);
        }
    }
}

/*
 * Turns an exception and its whole inner-exception chain into one text report and writes it to the
 * Windows Event Log as an Error entry. Publish first lets configSettings replace the event source
 * and log names. It then appends any additional info, and then one numbered section per exception
 * level. Each section lists every public property found by reflection, followed by the stack
 * trace. WriteToLog registers the event source on first use and writes the entry.
 */
using System;
using System.Collections.Specialized;
using System.Diagnostics;
using System.Reflection;
using System.Text;

namespace Kingdee.ERP.HRMS.ExceptionManagement
{
    /// <summary>
    /// Summary description for DefaultPublisher.
    /// </summary>
    public sealed class DefaultPublisher : IPublishException
    {
        /// <summary>
        /// When left empty, CreateEventSource registers the new source under the Application log.
        /// </summary>
        private string logName = "";
        /// <summary>
        /// Used as the event source name; defaults to the current AppDomain's friendly name.
        /// </summary>
        private string applicationName = AppDomain.CurrentDomain.FriendlyName;
        private const string TEXT_SEPARATOR = "*********************************************";

        public DefaultPublisher()
        {
        }

        public DefaultPublisher(string logName, string applicationName)
        {
            this.logName = logName;
            this.applicationName = applicationName;
        }

        public void Publish(Exception exception, NameValueCollection additionalInfo, NameValueCollection configSettings)
        {
            if (configSettings != null)
            {
                // Only non-empty settings override. They are stored in the instance fields, so
                // they also apply to later Publish calls on the same publisher.
                if (configSettings["applicationName"] != null &&
                    configSettings["applicationName"].Length > 0)
                {
                    applicationName = configSettings["applicationName"];
                }

                if (configSettings["logName"] != null &&
                    configSettings["logName"].Length > 0)
                {
                    logName = configSettings["logName"];
                }
            }

            StringBuilder message = new StringBuilder();

            //write out the additional information

            if (additionalInfo != null)
            {
                message.AppendFormat("\nGeneral Information \n{0}\nAdditional Info:", TEXT_SEPARATOR);

                // Enumerating a NameValueCollection yields its keys; Get joins multiple values for
                // one key with commas.
                foreach (string key in additionalInfo)
                {
                    message.AppendFormat("\n{0}: {1}", key, additionalInfo.Get(key));
                }
            }

            if (exception == null)
            {
                message.Append("\n\nNo Exception.\n");
            }
            else
            {
                //write details for all the errors...
                Exception currentEx = exception;
                // Numbers each level from the outermost exception: a wrapper with one inner
                // exception produces sections "1)" and "2)".
                int exceptionlevel = 1;

                do
                {
                    message.AppendFormat("\n\n{0}) Exception Information\n{1}", exceptionlevel.ToString(), TEXT_SEPARATOR);
                    message.AppendFormat("\nException Type: {0}", currentEx.GetType().FullName);

                    // Each public property's getter runs through reflection, so a getter that
                    // throws makes Publish throw TargetInvocationException.
                    PropertyInfo[] infos = currentEx.GetType().GetProperties();
                    foreach (PropertyInfo info in infos)
                    {
                        // InnerException is skipped because the loop below walks the chain itself.
                        // StackTrace is skipped because it gets its own section.
                        if (info.Name != "InnerException" && info.Name != "StackTrace")
                        {
                            if (info.GetValue(currentEx, null) == null)
                            {
                                message.AppendFormat("\n{0}: NULL", info.Name);
                                continue;
                            }

                            // For BaseApplicationException, this collection is written key by key;
                            // formatting it directly would print only its type name.
                            if (info.Name == "AdditionalInformation" &&
                                currentEx is BaseApplicationException)
                            {
                                if (info.GetValue(currentEx, null) != null)
                                {
                                    NameValueCollection baseInfo =
                                        (NameValueCollection) info.GetValue(currentEx, null);
                                    if (baseInfo.Count > 0)
                                    {
                                        message.Append("\nAdditionalInformation:");
                                        for (int i = 0; i < baseInfo.Count; i++)
                                        {
                                            message.AppendFormat("\n{0}: {1}",
                                                                 baseInfo.GetKey(i),
                                                                 baseInfo[i]);
                                        }
                                    }
                                }
                                continue;
                            }

                            message.AppendFormat("\n{0}: {1}",
                                                 info.Name,
                                                 info.GetValue(currentEx, null));
                        }
                    } //end: foreach

                    // StackTrace is null for an exception that was created but never thrown, so
                    // that section is left out.
                    if (currentEx.StackTrace != null)
                    {
                        message.AppendFormat("\n\nStackTrace Information\n{0}", TEXT_SEPARATOR);
                        message.AppendFormat("\n{0}", currentEx.StackTrace);
                    }

                    // The loop ends when an exception has no InnerException. do/while fits because
                    // the first exception is known to be non-null here.
                    currentEx = currentEx.InnerException;
                    exceptionlevel++;
                } while (currentEx != null);
            }

            WriteToLog(message.ToString(), EventLogEntryType.Error);
        }

        //helper method to write a message to the log
        private void WriteToLog(string entry, EventLogEntryType type)
        {
            // Checking for and registering an event source needs administrative rights; without
            // them, a missing source makes this throw.
            if (!EventLog.SourceExists(applicationName))
            {
                EventLog.CreateEventSource(applicationName, logName);
            }

            EventLog.WriteEntry(applicationName, entry, type);
        }
    }
}

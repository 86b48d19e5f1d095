/*
 * Turns stored call records and their related rows into the flat response objects used for call
 * details. ToResponseModel is the entry point. It copies scalar fields, then hands each nested
 * part (call flow, bookmarks, conference events, coaching tips, note, message content) to a
 * matching converter further down, substituting empty values where parts are missing. Bookmarks in
 * turn convert their transcription segments, which use FormatTimeSpan. The contact and account
 * callee helpers build a CalleeDetailsDB and also write name, reference and phone into a
 * CallRecordForCallDetailsDB passed to them, so that object has to exist before they run. The
 * class holds no state, and each method works only on its arguments.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Numerics;
using CYVITIX.Service.Base.Models.CallFlow;
using CYVITIX.Service.Datastore.Postgres.Enums;

namespace CYVITIX.Analytics.Contract.Models.Data
{
    public static class CallRecordExtension
    {
        /// <summary>
        /// Builds the response for one call record. user is the agent on the call and may be null,
        /// in which case AgentName and AgentReference stay unset. Null bookmark, conference-event
        /// and coaching-tip collections become empty lists and a null note becomes an empty NoteDB,
        /// while CallEvents stays null when CallFlow is null.
        /// </summary>
        public static CallRecordForCallDetailsDB ToResponseModel(this CYVITIX.Service.Datastore.Postgres.DomainModels.CallRecord callRecord, CYVITIX.Service.Datastore.Postgres.DomainModels.User user)
        {
            CallRecordForCallDetailsDB callDetailsWithActions = new CallRecordForCallDetailsDB
            {
                callRecordID = callRecord.Id
            };
            // Both CRM link identifiers stay null when the record has no link data.
            callDetailsWithActions.CallTaskRemoteId = callRecord.CrmLinkData?.CallTaskRemoteId;
            callDetailsWithActions.RemoteId = callRecord.CrmLinkData?.CallActivityId;
            callDetailsWithActions.ActivityType = callRecord.ActivityType;
            callDetailsWithActions.CallEvents = callRecord.CallFlow?.ToCallFlowDBModel();
            callDetailsWithActions.Bookmarks = callRecord.Bookmarks?.ToBookmarksDBModel(callRecord) ?? new List<BookmarkDB>();
            callDetailsWithActions.Direction = callRecord.CallDirection;
            callDetailsWithActions.Duration = callRecord.CallDuration;
            callDetailsWithActions.CallInitiatorUserName = callRecord.CallInitiatorUserName;
            callDetailsWithActions.CallMedium = callRecord.CallMedium;
            callDetailsWithActions.Outcome = callRecord.CallOutcome;
            // The wrap-up status is sent in its string form, or as an empty string when absent.
            callDetailsWithActions.CallRecordWrapUpStatus = callRecord.CallRecordWrapUpStatus?.ToString() ?? string.Empty;
            callDetailsWithActions.CallTargetType = callRecord.CallTargetType;
            callDetailsWithActions.CallWasDiverted = callRecord.CallWasDiverted ?? false;
            callDetailsWithActions.CallWasForwarded = callRecord.CallWasForwarded ?? false;
            callDetailsWithActions.CampaignName = callRecord.Campaign?.Name ?? string.Empty;
            callDetailsWithActions.ConferenceCallEvents = callRecord.ConferenceCallEvents?.ToConferenceCallEventsDBModel() ?? new List<ConferenceCallProgressEventDB>();
            // A missing conference status becomes the type's default value.
            callDetailsWithActions.ConferenceCallStatus = callRecord.ConferenceCallStatus ?? default;
            callDetailsWithActions.IsConferenceCall = callRecord.IsConferenceCall ?? false;
            callDetailsWithActions.Note = callRecord.Note?.ToNoteDBModel() ?? new NoteDB();
            callDetailsWithActions.Status = callRecord.Status;
            // Campaign and team names fall back to empty strings when the related entity is not
            // loaded.
            callDetailsWithActions.TeamName = callRecord.Team?.Name ?? string.Empty;
            callDetailsWithActions.StartTime = callRecord.CreatedDate;
            callDetailsWithActions.CoachingTips = callRecord.CoachingTips?.CoachingTipsDBModel() ?? new List<AgentTipsDB>();
            callDetailsWithActions.AgentPhoneNumber = callRecord.CalledVia ?? string.Empty;

            // When Content is null, neither EmailContent nor SmsContent is assigned. Only the
            // exact, case-sensitive values "Email" and "SMS" select a parser. Any other activity
            // type with content gets both properties as empty objects.
            if (callRecord.Content != null)
            {
                if (!string.IsNullOrEmpty(callRecord.ActivityType) && callRecord.ActivityType == "Email")
                {
                    callDetailsWithActions.EmailContent = callRecord.Content.ToEmailContent();
                }
                else if (!string.IsNullOrEmpty(callRecord.ActivityType) && callRecord.ActivityType == "SMS")
                {
                    callDetailsWithActions.SmsContent = callRecord.Content.ToSmsContent();
                }
                else
                {
                    callDetailsWithActions.SmsContent = new SmsContent();
                    callDetailsWithActions.EmailContent = new EmailContent();
                }
            }

            if (user != null)
            {
                // Concatenating a null name part yields an empty string, so a user with only
                // LastName "Lee" gets " Lee".
                callDetailsWithActions.AgentName = user?.FirstName + " " + user?.LastName;
                callDetailsWithActions.AgentReference = user?.AuthInfo?.ProviderUserId;
            }

            // The summary is a JSON object whose keys are the AiEnum member names. Text that does
            // not parse as a JSON object is handled by the catch below.
            if (!string.IsNullOrEmpty(callRecord.OpenAICallSummary))
            {
                // Deserialize OpenAICallSummary with additional properties as JObject
                string sentiment = string.Empty;
                string summary = string.Empty;
                List<string> topics = new List<string>();

                try
                {
                    JObject openAICallSummary = JObject.Parse(callRecord.OpenAICallSummary);
                    // An absent key yields an empty value without clearing the others.
                    sentiment = openAICallSummary?[AiEnum.Sentiment.ToString()]?.ToString() ?? string.Empty;
                    summary = openAICallSummary?[AiEnum.ConversationSummary.ToString()]?.ToString() ?? string.Empty;
                    // Topics are read only when the key holds an array. A string or any other
                    // value under that key leaves the list empty.
                    if (openAICallSummary?[AiEnum.LeadingTopics.ToString()] is JArray topicsArray)
                    {
                        foreach (var topic in topicsArray)
                        {
                            topics.Add(topic.ToString());
                        }
                    }

                    // The summary is withheld when the first coaching tip is Invalid. Sentiment is
                    // then withheld as well, because it is shown only alongside a non-empty
                    // summary.
                    callDetailsWithActions.Summary = callRecord.CoachingTips?.FirstOrDefault()?.Type == CoachingTip.Invalid ? string.Empty : summary;
                    callDetailsWithActions.Sentiment = string.IsNullOrEmpty(callDetailsWithActions.Summary) ? string.Empty : sentiment;
                    // A topic list that is exactly ["None"] is sent as empty, while ["None",
                    // "Pricing"] is sent unchanged.
                    callDetailsWithActions.Topics = topics.Contains("None") && topics.Count == 1 ? new List<string>() : topics;
                }
                catch (Exception)
                {//Stored summaries that are not valid JSON objects yield empty values
                    callDetailsWithActions.Sentiment = string.Empty;
                    callDetailsWithActions.Summary = string.Empty;
                    callDetailsWithActions.Topics = new List<string>();
                }
            }

            return callDetailsWithActions;
        }

        /// <summary>
        /// Chooses one child call and returns its events in stored order. A child is kept only if
        /// one of its events has the parent's status, and the child whose latest such event is
        /// newest wins. All of the winner's events are returned, not just the matching ones. For
        /// example, with parent status "completed", child A completing at 10:00 and child B at
        /// 10:05, B's full event list is used. Timestamps go through DateTime.Parse, which throws
        /// on text it cannot read.
        /// </summary>
        public static List<CallFlowDB> ToCallFlowDBModel(this CYVITIX.Service.Base.Models.CallFlow.CallFlow callflow)
        {
            var callFlowDBList = new List<CallFlowDB>();
            var flowProgressEvents = callflow.ChildCalls
                .Where(cf => cf.ProgressEvents.Any(pe => pe.ProgressStatus == callflow.ParentCallStatus))
                .OrderByDescending(cf => cf.ProgressEvents.Where(pe => pe.ProgressStatus == callflow.ParentCallStatus).Max(pe => DateTime.Parse(pe.Timestamp)))
                .FirstOrDefault()?.ProgressEvents;

            // There are no children, or no child reached the parent's status, so the result is an
            // empty list.
            if (flowProgressEvents is null)
            {
                return callFlowDBList;
            }
            foreach (var progressEvent in flowProgressEvents)
            {
                CallFlowDB callFlowDB = new()
                {
                    Type = progressEvent?.ProgressStatus ?? string.Empty,
                    StartTime = progressEvent?.Timestamp ?? string.Empty,
                };
                callFlowDBList.Add(callFlowDB);
            }

            return callFlowDBList;
        }

        /// <summary>
        /// Needs callRecord.CalleeType to have a value, since !.Value throws otherwise.
        /// accountOfContact is not read. The computed name, reference and phone are copied into the
        /// contact fields of callDetailsWithActions.
        /// </summary>
        public static CalleeDetailsDB GetContactCalleeDetails(this CYVITIX.Service.Datastore.Postgres.DomainModels.CallRecord callRecord, CYVITIX.Service.Datastore.Postgres.DomainModels.Account accountOfContact, CYVITIX.Service.Datastore.Postgres.DomainModels.Contact contact, CallRecordForCallDetailsDB callDetailsWithActions)
        {
            var contactCalleeDetailsInfo = new CalleeDetailsDB
            {
                CalleeType = callRecord.CalleeType!.Value
            };

            contactCalleeDetailsInfo.Reference = contact?.RemoteId;
            // The conditional binds looser than the concatenation. The name is therefore "Unknown"
            // for an Unknown contact, and otherwise the first name, a space and the last name. A
            // null contact gives a single space.
            contactCalleeDetailsInfo.Name = contact?.ContactType == ContactType.Unknown ? ContactType.Unknown.ToString() : string.Empty + (contact?.FirstName ?? string.Empty) + " " + (contact?.LastName ?? string.Empty);
            // Phone is preferred over MobilePhone, and the empty string is used only when both are
            // null.
            contactCalleeDetailsInfo.PhoneNumber = contact?.Phone ?? contact?.MobilePhone ?? string.Empty;

            callDetailsWithActions.ContactName = contactCalleeDetailsInfo.Name;
            callDetailsWithActions.ContactReference = contactCalleeDetailsInfo.Reference;
            callDetailsWithActions.ContactPhoneNumber = contactCalleeDetailsInfo.PhoneNumber;
            return contactCalleeDetailsInfo;
        }

        /// <summary>
        /// Has the same shape as the contact helper: it requires CalleeType and mirrors the values
        /// into the account fields of callDetailsWithActions. A null account leaves name, reference
        /// and phone null.
        /// </summary>
        public static CalleeDetailsDB GetAccountCalleeDetails(this CYVITIX.Service.Datastore.Postgres.DomainModels.CallRecord callRecord, CYVITIX.Service.Datastore.Postgres.DomainModels.Account account, CallRecordForCallDetailsDB callDetailsWithActions)
        {
            var accountCalleeDetailsInfo = new CalleeDetailsDB
            {
                CalleeType = callRecord.CalleeType!.Value
            };
            accountCalleeDetailsInfo.Reference = account?.RemoteId;
            accountCalleeDetailsInfo.Name = account?.Name;
            accountCalleeDetailsInfo.PhoneNumber = account?.Phone;
            callDetailsWithActions.AccountName = accountCalleeDetailsInfo.Name;
            callDetailsWithActions.AccountReference = accountCalleeDetailsInfo.Reference;
            callDetailsWithActions.AccountPhoneNumber = accountCalleeDetailsInfo.PhoneNumber;

            return accountCalleeDetailsInfo;
        }

        /// <summary>
        /// Unlike the contact and account helpers, this writes nothing back to a response object.
        /// The phone comes from the first tenant number assigned to this user with the Phone type.
        /// With no match, PhoneNumber stays null.
        /// </summary>
        public static CalleeDetailsDB GetUserCalleeDetails(this CYVITIX.Service.Datastore.Postgres.DomainModels.CallRecord callRecord, CYVITIX.Service.Datastore.Postgres.DomainModels.User calleeUser, CYVITIX.Service.Datastore.Postgres.DomainModels.TenantPhoneNumber[] phoneNumbers)
        {
            var userPhoneNumber = phoneNumbers.FirstOrDefault(ph => ph.UsedById == calleeUser?.Id && ph.PhoneType == CYVITIX.Service.Datastore.Postgres.Constants.PhoneType.Phone);

            var calleeUserDetails = new CalleeDetailsDB
            {
                CalleeType = callRecord.CalleeType!.Value
            };

            calleeUserDetails.Reference = calleeUser?.AuthInfo?.ProviderUserId;
            // Null name parts give a half-empty name such as "Ana ", never null.
            calleeUserDetails.Name = (calleeUser?.FirstName ?? string.Empty) + " " + (calleeUser?.LastName ?? string.Empty);
            calleeUserDetails.PhoneNumber = userPhoneNumber?.PhoneNumber;

            return calleeUserDetails;

        }

        /// <summary>
        /// Requires CalleeType. Only reference and name are filled, and PhoneNumber is left unset.
        /// </summary>
        public static CalleeDetailsDB GetOpportunityCalleeDetails(this CYVITIX.Service.Datastore.Postgres.DomainModels.CallRecord callRecord, CYVITIX.Service.Datastore.Postgres.DomainModels.Opportunity opportunity)
        {
            var calleeOpportunityDetails = new CalleeDetailsDB
            {
                CalleeType = callRecord.CalleeType!.Value
            };

            calleeOpportunityDetails.Reference = opportunity?.RemoteId;
            calleeOpportunityDetails.Name = opportunity?.Name;

            return calleeOpportunityDetails;

        }

        /// <summary>
        /// Uses stored callee details when present. Without them, the result carries only the
        /// record's callee type and its CalleeId as reference, and callRecordForCallDetails is left
        /// untouched. That path also requires CalleeType to have a value.
        /// </summary>
        public static CalleeDetailsDB ToCalleeDetailsModel(this CYVITIX.Service.Datastore.Postgres.Models.Call.CalleeDetails calleeDetails, CallRecordForCallDetailsDB callRecordForCallDetails, CYVITIX.Service.Datastore.Postgres.DomainModels.CallRecord callRecord)
        {
            var callDetails = new CalleeDetailsDB();

            // Handle null calleeDetails
            if (calleeDetails == null)
            {
                callDetails.CalleeType = callRecord.CalleeType!.Value;
                callDetails.Reference = callRecord.CalleeId;

                return callDetails;
            }

            callDetails.CalleeType = calleeDetails.CalleeType;
            callDetails.Name = calleeDetails.Name;
            callDetails.PhoneNumber = calleeDetails.PhoneNumber;
            callDetails.Reference = calleeDetails.RemoteId;

            // Set additional properties based on CalleeType
            if (calleeDetails != null && calleeDetails.CalleeType == CYVITIX.Service.Datastore.Postgres.Constants.CalleeType.Contact)
            {
                // Only Contact and Account callees are mirrored into the response. Other callee
                // types are returned without touching it.
                callRecordForCallDetails.ContactName = calleeDetails?.Name;
                callRecordForCallDetails.ContactReference = calleeDetails?.RemoteId;
                callRecordForCallDetails.ContactPhoneNumber = calleeDetails?.PhoneNumber;
            }
            else if (calleeDetails != null && calleeDetails.CalleeType == CYVITIX.Service.Datastore.Postgres.Constants.CalleeType.Account)
            {
                callRecordForCallDetails.AccountName = calleeDetails?.Name;

                callRecordForCallDetails.AccountReference = calleeDetails?.RemoteId;

                callRecordForCallDetails.AccountPhoneNumber = calleeDetails?.PhoneNumber;
            }

            return callDetails;
        }

        /// <summary>
        /// Sorts ascending by CreatedDate. OrderBy is stable, so events with equal dates keep their
        /// input order.
        /// </summary>
        public static List<AuditEventDB> ToAuditEventsDBModel(this IEnumerable<CYVITIX.Service.Datastore.Postgres.Models.Call.AuditEvent> auditEvents)
        {
            var sortedAuditEvent = auditEvents.OrderBy(ae => ae.CreatedDate);
            var auditEventDBList = new List<AuditEventDB>();
            foreach (var auditEvent in sortedAuditEvent)
            {
                AuditEventDB auditEventDB = new()
                {
                    StartTime = auditEvent.CreatedDate,
                    Type = auditEvent.AuditEventType
                };
                auditEventDBList.Add(auditEventDB);
            }

            return auditEventDBList;
        }

        /// <summary>
        /// Bookmark fields come from the bookmark and its template, and template fields are null
        /// when no template is loaded. callRecord supplies the action items used to link each
        /// bookmark to its follow-up.
        /// </summary>
        public static List<BookmarkDB> ToBookmarksDBModel(
            this IEnumerable<CYVITIX.Service.Datastore.Postgres.Models.Call.Bookmark> bookmarks,
            CYVITIX.Service.Datastore.Postgres.DomainModels.CallRecord callRecord)
        {
            var bookmarksDB = new List<BookmarkDB>();
            foreach (var bookmark in bookmarks)
            {
                BookmarkDB result = new()
                {
                    Name = bookmark.BookmarkTemplate?.Name,
                    StartTime = bookmark.CreatedDate,
                    RelativeStartTime = bookmark.DurationIntoCallInSeconds,
                    Description = bookmark.BookmarkTemplate?.Description,
                    BookmarkReference = bookmark.RemoteId,
                    Type = bookmark.BookmarkTemplate?.BookmarkType,
                    TranscriptionSegments = bookmark.TranscriptionSegments.ToTranscriptSegmentDBModel(),
                };
                // An action item belongs to a bookmark when its ActionTriggerId equals the
                // bookmark's Id. The first match wins, and a missing list or match gives an empty
                // reference.
                var bookmarkAssociatedActionItem = callRecord.ActionItems
                    ?.FirstOrDefault(actionItem => actionItem.ActionTriggerId == bookmark.Id);
                result.BookmarkActionReference = bookmarkAssociatedActionItem?.RemoteId ?? string.Empty;
                bookmarksDB.Add(result);
            }

            return bookmarksDB;
        }

        /// <summary>
        /// Segment times are TimeSpans measured from the start of the call and are rendered as text
        /// through FormatTimeSpan.
        /// </summary>
        public static List<TranscriptionSegmentDB> ToTranscriptSegmentDBModel(this IEnumerable<CYVITIX.Service.Datastore.Postgres.Models.Call.TranscriptionSegment> transcriptionSegments)
        {
            var segmentDBList = new List<TranscriptionSegmentDB>();
            foreach (var transcriptionSegment in transcriptionSegments)
            {
                TranscriptionSegmentDB segmentEntity = new()
                {
                    Description = transcriptionSegment.Content,
                    RelativeEndTime = FormatTimeSpan(transcriptionSegment.EndTime),
                    Speaker = transcriptionSegment.SpeakerName,
                    Role = transcriptionSegment.SpeakerType,
                    RelativeStartTime = FormatTimeSpan(transcriptionSegment.StartTime),
                };
                segmentDBList.Add(segmentEntity);
            }
            return segmentDBList;
        }

        /// <summary>
        /// Uses the Hours component, not total hours, so whole days are dropped. For example, 1 h 2
        /// min 3.004 s gives "01:02:03.004", but 25 hours gives "01:00:00.000".
        /// </summary>
        public static string FormatTimeSpan(TimeSpan timeSpan)
        {
            return $"{timeSpan.Hours:D2}:{timeSpan.Minutes:D2}:{timeSpan.Seconds:D2}.{timeSpan.Milliseconds:D3}";
        }

        /// <summary>
        /// TipsNote is stored as text, and how it is read depends on Type, so each branch below
        /// handles it differently.
        /// </summary>
        public static List<AgentTipsDB> CoachingTipsDBModel(this IEnumerable<CYVITIX.Service.Datastore.Postgres.Models.AgentTips> agentTips)
        {
            var agentTipsDB = new List<AgentTipsDB>();
            foreach (var agentTip in agentTips)
            {
                AgentTipsDB agentTipEntity = new()
                {
                    StartTime = agentTip.CreatedAt,
                    SelectedText = agentTip.SelectedText ?? string.Empty,
                    Type = agentTip.Type,
                };

                if (agentTip.Type == CoachingTip.Invalid) // For agent tips generation failure.
                {
                    agentTipEntity.TipsNote = new List<string>();
                }
                else if (agentTip.Type == CoachingTip.Prompt) // For agent tips saved by the agent.
                {
                    // A null or empty note on a saved prompt leaves TipsNote unassigned rather
                    // than set to an empty list.
                    if (!string.IsNullOrEmpty(agentTip.TipsNote))
                    {
                        var tips = new List<string>();
                        tips.Add(agentTip.TipsNote);
                        agentTipEntity.TipsNote = tips;
                    }
                }
                else // For agent tips generated by AI.
                {
                    if (!string.IsNullOrEmpty(agentTip.TipsNote))
                    {
                        try
                        {
                            // AI tips are stored as a JSON array of strings. The JSON literal null
                            // deserializes to null and becomes an empty list.
                            var result = System.Text.Json.JsonSerializer.Deserialize<List<string>>(agentTip.TipsNote);
                            // Backslashes are stripped from each tip, so a tip read as a\b becomes
                            // ab.
                            var tips = result?.Select(tip => tip.Replace("\\", string.Empty)).ToList() ?? new List<string>();
                            agentTipEntity.TipsNote = tips;
                        }
                        catch (System.Text.Json.JsonException)
                        {
                            // Only JsonException is caught here. Text that is not a string array
                            // ends up as an empty list.
                            agentTipEntity.TipsNote = new List<string>();
                        }
                    }
                    else
                    {
                        agentTipEntity.TipsNote = new List<string>();
                    }
                }

                agentTipsDB.Add(agentTipEntity);
            }
            return agentTipsDB;
        }

        /// <summary>
        /// Copies event name and timestamp one to one, keeping input order.
        /// </summary>
        public static List<ConferenceCallProgressEventDB> ToConferenceCallEventsDBModel(this IEnumerable<CYVITIX.Service.Datastore.Postgres.Models.Call.ConferenceCallProgressEvent> conferenceCallProgressEvents)
        {
            var conferenceCallProgressEventsDB = new List<ConferenceCallProgressEventDB>();
            foreach (var conferenceCallProgressEvent in conferenceCallProgressEvents)
            {
                ConferenceCallProgressEventDB conferenceCallProgressEventEntity = new()
                {
                    StatusCallbackEvent = conferenceCallProgressEvent.StatusCallbackEvent,
                    Timestamp = conferenceCallProgressEvent.Timestamp,
                };
                conferenceCallProgressEventsDB.Add(conferenceCallProgressEventEntity);
            }
            return conferenceCallProgressEventsDB;
        }

        /// <summary>
        /// The markdown text is passed through as stored, without rendering.
        /// </summary>
        public static NoteDB ToNoteDBModel(this CYVITIX.Service.Datastore.Postgres.Models.Call.Note note)
        {
            var noteEntity = new NoteDB
            {
                Text = note.MarkdownText,
                Title = note.Title
            };
            return noteEntity;
        }

        /// <summary>
        /// Reads the optional "Message" and "TemplateTitle" keys. A value of any type other than
        /// string is skipped, and the property keeps its default.
        /// </summary>
        public static SmsContent ToSmsContent(this Dictionary<string, object> content)
        {
            SmsContent smsContent = new();
            try
            {
                if (content.TryGetValue("Message", out var message) && message is string messageString)
                {
                    smsContent.Message = messageString;
                }
                if (content.TryGetValue("TemplateTitle", out var templateTitle) && templateTitle is string templateTitleString)
                {
                    smsContent.TemplateTitle = templateTitleString;
                }
            }
            catch
            {
                // Any exception discards values already read and returns a fresh SmsContent.
                smsContent = new();
            }

            return smsContent;
        }

        /// <summary>
        /// Recipient lists are copied only when the stored value is a Newtonsoft JArray, as
        /// produced when the dictionary was deserialized with Newtonsoft. A List&lt;string&gt; or
        /// any other value under those keys is skipped.
        /// </summary>
        public static EmailContent ToEmailContent(this Dictionary<string, object> content)
        {
            EmailContent emailContent = new();
            try
            {
                if (content.TryGetValue("Subject", out var subject) && subject is string subjectString)
                {
                    emailContent.Subject = subjectString;
                }
                if (content.TryGetValue("Recipients", out var recipients) && recipients is JArray recipientsArray)
                {
                    // An element that cannot convert to string throws here, and the catch then
                    // discards the subject and any lists already read.
                    emailContent.Recipients = recipientsArray.ToObject<List<string>>();
                }
                if (content.TryGetValue("RecipientsCc", out var recipientsCc) && recipientsCc is JArray recipientsCcArray)
                {
                    emailContent.RecipientsCc = recipientsCcArray.ToObject<List<string>>();
                }
                if (content.TryGetValue("RecipientsBcc", out var recipientsBcc) && recipientsBcc is JArray recipientsBccArray)
                {
                    emailContent.RecipientsBcc = recipientsBccArray.ToObject<List<string>>();
                }
            }
            catch
            {
                emailContent = new();
            }
            return emailContent;
        }
    }
}

/*
 * Keeps a list of accepted document type names and checks a given type against it.
 */
using System;
using System.Linq;

namespace CYVITIX.Analytics.Contract.Models.DocumentChange;

public class AnalyticalRecordConfiguration
{
    public string[] DocumentTypeNames { get; set; } = [];

    public bool ValidDocumentType(string documentType)
    {
        // Null or empty input fails; otherwise the match is exact and case-sensitive.
        return !String.IsNullOrEmpty(documentType) && DocumentTypeNames.Contains(documentType);
    }
}

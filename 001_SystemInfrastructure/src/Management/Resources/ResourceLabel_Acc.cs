namespace Management.Resources;

/// <summary>
/// Texts of the admin panel (English). Parts a caller splits are joined with "|"; "@@" and "##" are
/// the placeholders the callers replace.
/// </summary>
public static partial class ResourceLabel_Acc
{
    public static string CodingTitle = "Coding title";
    public static string Deposit = "Deposit";
    public static string DepositFee = "Deposit fee";
    public static string Loan = "Loan";
    public static string LoanDelayed = "Loan delayed";
    public static string LoanDoubtful = "Loan doubtful";
    public static string LoanDueDate = "Loan due date";
    public static string LoanEntezamiBed = "Loan entezami bed";
    public static string LoanEntezamiBes = "Loan entezami bes";
    public static string LoanOverdue = "Loan overdue";
    public static string LoanWage = "Loan wage";
    public static string LoanWageYears = "Loan wage years";
}

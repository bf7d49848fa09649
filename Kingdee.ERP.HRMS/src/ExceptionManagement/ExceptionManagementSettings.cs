/*
 * Holds exception management settings: a mode that starts as On, and a list of publisher settings
 * appended by AddPublisher and exposed through Publishers.
 */
using System.Collections;


namespace Kingdee.ERP.HRMS.ExceptionManagement
{
  public class ExceptionManagementSettings
  {
    public ExceptionManagementMode Mode
    {
      set { mode = value; }
      get { return mode; }
    }
    public ArrayList Publishers
    {
      get { return publishers; }
    }

    public void AddPublisher(PublisherSettings publisher)
    {
      publishers.Add(publisher);
    }

    private ExceptionManagementMode mode = ExceptionManagementMode.On;
    private ArrayList publishers = new ArrayList();
  }
}

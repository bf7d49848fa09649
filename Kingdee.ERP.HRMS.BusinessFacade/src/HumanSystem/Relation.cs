/*
 * Works out which employees a relation points to, starting from a position, a user or an employee.
 * A Relation holds only its ID, and Name and BuiltIn are fetched through RelationDB each time they
 * are read. Built-in relations are told apart by comparing Name with resource texts. Their targets
 * are then computed from the position tree (HigherUp, SubPositions, NextPositions) or from teams.
 * Custom relations are read from a stored relation instance for the employee. The object overload
 * dispatches to the typed overloads, and an unsupported type or relation throws.
 */
using System;
using System.Data;
using Kingdee.ERP.HRMS.DataAccess.HumanSystemDB;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.Common;

namespace Kingdee.ERP.HRMS.BusinessFacade.HumanSystem
{
    [Serializable]
    public class Relation
	{
        /// <summary>
        /// The only state the object holds; every other property looks its value up with this ID.
        /// </summary>
        private Guid m_id;

        public Relation(Guid id)
        {
            this.m_id = id;
            
        }

        #region Public Properties
        public Guid ID
        {
            get
            {
                return m_id;
            }
            set
            {
                m_id = value;
            }
        }
        /// <summary>
        /// Get and set both go straight to RelationDB, so each comparison of this.Name in
        /// GetTargets is a separate call.
        /// </summary>
        public String Name
        {
            get
            {
                return RelationDB.GetRelationName(m_id);
            }
            set
            {
                RelationDB.SetRelationName(m_id, value);
            }
        }
        public bool BuiltIn
        {
            get
            {
                return RelationDB.GetBuiltIn(m_id);
            }
        }
        #endregion
        /// <summary>
        /// 取本关系的目标，返回一组人员，根据refertoobj不同而不同，
        /// 参考对像可以是职位，用户和人员对象，注意：无论refertoobj
        /// 是多少,本函数参数类型一定是Object,对Position,User和Employee
        /// 分别调用了以职位人员和人员为参考基础的函数
        /// </summary>
        /// <param name="refertoobj">参考对象</param>
        /// <returns></returns>
        public EmployeeCollection GetTargets(Object refertoobj)
        {
            // A null reference gives null here, whereas the typed overloads give an empty
            // collection for null input.
            if (refertoobj == null)
            {
                return null;
            }
            // Types are tested in the order Position, User, Employee, and each cast selects the
            // matching typed overload at compile time.
            if (refertoobj is Position)
            {
                return this.GetTargets((Position)refertoobj);
            }
            if (refertoobj is Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User)
            {
                Employee emp = ((User)refertoobj).Owner;
                // A user with no owning employee yields an empty collection rather than an
                // exception.
                if (emp != null)
                {
                    return this.GetTargets(((User)refertoobj).Owner);
                }
                else
                {
                    return new EmployeeCollection();
                }
            }
            if (refertoobj is Employee)
            {
                return this.GetTargets((Employee)refertoobj);
            }
            throw new Exception(HRResource.GetResource("不支持的参照类型", "009004027366"));
        }
        /// <summary>
        /// 取本关系的目标，返回一组人员，根据它的非实例化属性取得，本函数
        /// 根据职位参考取得一组人员
        /// </summary>
        /// <param name="position">职位</param>
        /// <returns></returns>
        public EmployeeCollection GetTargets(Position position)
        {
            if (position == null)
            {
                return new EmployeeCollection();
            }
            // Only built-in relations can be resolved from a position; a custom relation throws
            // the same 不支持的关系 error as an unlisted built-in name.
            if (BuiltIn)
            {
                // Each branch compares Name with the resource text for one built-in relation, and
                // the first match decides the result.
                if (this.Name == HRResource.GetResource("直接上级", "009004025444"))
                {
                    if (position == null)
                    {
                        return new EmployeeCollection();
                    }
                    else if (position.HigherUp != null)
                    {
                        return position.HigherUp.Owners;
                    }
                    else
                    {
                        return new EmployeeCollection();
                    }
                }
                else if (this.Name == HRResource.GetResource("同事", "009004025446"))
                {
                    Position higher = position.HigherUp;
                    if (higher != null)
                    {
                        // Peers come from every sub-position of the parent, so the owners of the
                        // starting position are included; the Employee overload removes the
                        // starting employee instead.
                        EmployeeCollection emps = higher.SubPositions.Owners;
                        return emps;
                    } 
                    else
                    {
                        return new EmployeeCollection();
                    }
                }

                else if (this.Name == HRResource.GetResource("下属", "009004027369"))
                {
                    EmployeeCollection emps = new EmployeeCollection();
                    // Owners of each next position are added in turn, and a position with no next
                    // positions gives an empty collection.
                    foreach (Position pos in position.NextPositions)
                    {
                        foreach (Employee emp in pos.Owners)
                        {
                            emps.Add(emp);
                        }
                    }
                    return emps;
                }

                else if (this.Name == HRResource.GetResource("秘书", "009004027370"))
                {
                    throw new Exception("To be suplied");
                }
                else
                {
                    throw new Exception(HRResource.GetResource("不支持的关系", "009004027371"));
                }
            }
            else
            {
                throw  new Exception(HRResource.GetResource("不支持的关系", "009004027371"));
            }
        }
        /// <summary>
        /// Static lookup that takes a relation ID as a string rather than going through an
        /// instance.
        /// </summary>
        public static EmployeeCollection GetRelationHigherUp(Employee employee, string relationid)
        {
            if (employee == null)
            {
                return new EmployeeCollection();
            }
            // Only this one ID is recognised, compared as exact text, and it returns the owners of
            // the higher-up of the employee's primary position; any other string returns an empty
            // collection.
            if (relationid == "C19581DE-A53B-4F0A-A97D-B3ECDF5F38B8")
            {
                Position pos = employee.PrimaryPosition;
                if (pos == null)
                {
                    return new EmployeeCollection();
                }
                else if (pos.HigherUp != null)
                {
                    return employee.PrimaryPosition.HigherUp.Owners;
                }
                else
                {
                    return new EmployeeCollection();
                }
            }
            return new EmployeeCollection();
        }
        /// <summary>
        /// 取本关系的目标，返回一组人员，根据它的非实例化属性取得，本函数
        /// 根据人员参考取得一组人员
        /// </summary>
        /// <param name="employee">人员</param>
        /// <returns></returns>
        public EmployeeCollection GetTargets(Employee employee)
        {
            // Position-based branches work from the employee's primary position, and a null
            // primary position gives an empty result there instead of throwing.
            if (employee == null)
            {
                return new EmployeeCollection();
            }
            if (BuiltIn)
            {
                Position position = employee.PrimaryPosition;
                // Returns a one-item collection holding the employee passed in.
                if (this.Name == HRResource.GetResource("本人", "009004025445"))
                {
                    EmployeeCollection emps = new EmployeeCollection();
                    emps.Add(employee);
                    return emps;
                }
                else if (this.Name == HRResource.GetResource("直接上级", "009004025444"))
                {
                    if (position == null)
                    {
                        return new EmployeeCollection();
                    }
                    else if (position.HigherUp != null)
                    {
                        return employee.PrimaryPosition.HigherUp.Owners;
                    }
                    else
                    {
                        return new EmployeeCollection();
                    }
                }
                else if (this.Name == HRResource.GetResource("团队负责人", "009004027373"))
                {
                    // An employee without a team, or whose team has no principal, gets an empty
                    // collection.
                    Team team = employee.Team;
                    if (team != null)
                    {
                        Employee emp = team.Principal;
                        if (emp != null)
                        {
                            EmployeeCollection emps = new EmployeeCollection();
                            emps.Add(emp);
                            return emps;
                        }
                    }
                    return new EmployeeCollection();
                }
                else if (this.Name == HRResource.GetResource("同事", "009004025446"))
                {
                    if (position != null)
                    {
                        Position higher = position.HigherUp;
                        if (higher != null)
                        {
                            // Example: if the parent position's sub-positions are owned by A, B
                            // and this employee, the result is A and B.
                            EmployeeCollection emps = higher.SubPositions.Owners;
                            emps.Remove(employee);
                            return emps;
                        }
                    }
                    return new EmployeeCollection();
                }

                else if (this.Name == HRResource.GetResource("下属", "009004027369"))
                {
                    EmployeeCollection emps = new EmployeeCollection();
                    if (position != null)
                    {
                        foreach (Position pos in position.NextPositions)
                        {
                            foreach (Employee emp in pos.Owners)
                            {
                                emps.Add(emp);
                            }
                        }
                    }
                    return emps;
                }

                else if (this.Name == HRResource.GetResource("秘书", "009004027370"))
                {
                    throw new Exception("To be suplied");
                }
                else if (this.Name == HRResource.GetResource("项目组成员", "009004027374"))
                {
                    EmployeeCollection emps = new EmployeeCollection();
                    // Collects the members of every team this employee manages, one team after
                    // another.
                    TeamCollection ts = employee.ManageTeams;
                    for (int i = 0; i < ts.Count; i++)
                    {
                        EmployeeCollection colmps = ts[i].Members;
                        for (int j = 0; j < colmps.Count; j++)
                        {
                            emps.Add(colmps[j]);
                        }
                    }
                    return emps;
                }

                else
                {
                    throw new Exception(HRResource.GetResource("不支持的内置关系", "009004027375"));
                }
            }
            else
            {
                //加载自定义的关系
                Guid gRelationInsance = RelationDB.GetRelationInstance(employee.ID, this.ID);
                // The relation instance is found by employee ID and relation ID, and its table of
                // target employees becomes the collection.
                DataTable tbTmp = RelationDB.GetInstanceRelationTargetEmployees(gRelationInsance);

                return new EmployeeCollection(tbTmp);
            }
        }
        /// <summary>
        /// Wraps the full relation table in a RelationCollection.
        /// </summary>
        public static RelationCollection GetRelationList()
        {
            DataTable tbTmp = RelationDB.GetRelationList();
            return new RelationCollection(tbTmp);
        }
        public static Relation GetRelation(string relationname)
        {
            // Looks up the ID by exact name; no row gives null, and otherwise the scalar is cast
            // to Guid.
            Object obj = new DbInfo().RunScalarCommand(
                           "SELECT ID FROM HM_Relations WHERE (Name = ?)",
                            DbUtils.MakeNVarCharInParam("@Name", relationname, 50)
                            );
            if (obj == null)
                return null;
            else
                return new Relation((Guid)obj);
        }
    }
}

/*
 * Represents a training organization by its Guid alone. The constructor stores the identifier and
 * ID hands it back unchanged. Neither the static lookup nor the descriptive properties keep any
 * state of their own beyond that identifier.
 */
using System;

namespace Kingdee.ERP.HRMS.BusinessFacade.TrainingSystem {
    public class Organization {
        /// <summary>
        /// The class's sole field. It is written once in the constructor and read only by ID, so an
        /// instance never changes which organization it denotes.
        /// </summary>
        System.Guid m_id;

        /// <summary>
        /// Stores the given Guid as is. Nothing here checks that it is non-empty or that a matching
        /// record exists, so Guid.Empty is accepted.
        /// </summary>
        public Organization(System.Guid id) {
            this.m_id = id;
        }

        /// <summary>
        /// Read-only, and returns exactly the Guid passed to the constructor. Two instances built
        /// from the same identifier report the same ID.
        /// </summary>
        public System.Guid ID {
            get {
                return this.m_id;
            }
        }

        public string Name {
            get {
                throw new System.Exception("To be supplied");
            }
        }

        public string City {
            get {
                throw new System.Exception("To be supplied");
            }
        }

        public string Address {
            get {
                throw new System.Exception("To be supplied");
            }
        }

        public string PostCode {
            get {
                throw new System.Exception("To be supplied");
            }
        }

        public string Telephone {
            get {
                throw new System.Exception("To be supplied");
            }
        }

        public string Fax {
            get {
                throw new System.Exception("To be supplied");
            }
        }

        public string Email {
            get {
                throw new System.Exception("To be supplied");
            }
        }

        public string Website {
            get {
                throw new System.Exception("To be supplied");
            }
        }

        public string Introduction {
            get {
                throw new System.Exception("To be supplied");
            }
        }

        public short TrainingLevel {
            get {
                throw new System.Exception("To be supplied");
            }
        }

        public string TrainType {
            get {
                throw new System.Exception("To be supplied");
            }
        }

        static public Organization GetOrganization(System.Guid id) {
            throw new System.Exception("To be supplied");
        }

    }
}

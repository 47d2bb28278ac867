/*
 * Stores and checks user accounts through one MyDatabaseEntities2 context per repository.
 * Passwords are kept only as System.Web.Helpers.Crypto hashes, so lookups first narrow rows in SQL
 * by email or name and then verify the hash in memory after AsEnumerable, because Crypto cannot be
 * translated to SQL. Results are codes: FuncSignUp1 gives 1 for a taken email, 2 when done, 3 on
 * failure and 4 for a mismatch; changepass gives 2 when done, 1 when nothing matches and 3 for a
 * mismatch; validuser1 gives the user Id, or 0.
 */
using System;
using System.Data.Entity;
using System.Linq;
using System.Web.Helpers;

namespace foodOrder.Models
{
    public class signRepository:IsignRepository
    {
        MyDatabaseEntities2 ed = new MyDatabaseEntities2();
        public int changepass(string name, string old, string new1, string renew)
        {
            // Unequal new passwords return 3 without touching the database.
            if (new1 == renew)
            {
                try
                {
                    // Only the row with Id 1 and this name is searched. First throws when the old
                    // password does not verify, and the catch turns that into 1.
                    sign s = ed.signs.Where(x => x.Id == 1 && x.name == name).AsEnumerable().First(x => Crypto.VerifyHashedPassword(x.password, old));
                    // Both fields get the new hash, which keeps them equal, as sign-up does.
                    s.password = s.password1 = Crypto.HashPassword(new1);
                    ed.Entry(s).State = System.Data.Entity.EntityState.Modified;
                    ed.SaveChanges();
                    return 2;
                }
                catch (Exception)
                {
                    return 1;
                }
            }
            return 3;
        }





        public int FuncSignUp1(sign e)
        {
            try
            {
                // The email check comes first, so a taken email returns 1 even when the passwords
                // also differ.
                if (ed.signs.Any(x => x.email == e.email))
                {
                    return 1;
                }
                else if (e.password == e.password1)
                {
                    // New accounts start with the default picture dppp.jpg.
                    e.image = "dppp.jpg";
                    e.password = e.password1 = Crypto.HashPassword(e.password);//Store only a salted hash
                    ed.signs.Add(e);
                    // A row the database rejects, such as one with an empty name, throws here and
                    // gives 3.
                    ed.SaveChanges();
                    return 2;
                }
                else
                {
                    return 4;
                }
            }
            catch (Exception)
            {
                return 3;
            }
        }
        public int validuser1(string email, string passward)
        {
            try
            {
                // VerifyHashedPassword throws on a null or malformed stored hash, and the catch
                // turns that into 0, the same result as a wrong password.
                var u = ed.signs.Where(x => x.email == email).AsEnumerable().FirstOrDefault(x => Crypto.VerifyHashedPassword(x.password, passward));
                if (u != null)
                {
                    return u.Id;
                }
                else
                {
                    return 0;
                }
            }
            catch (Exception)
            {
                return 0;
            }
        }
        public void updateProfile1(sign s)
        {
            try
            {
                // Every column of the posted object is written, so fields the form leaves empty
                // overwrite stored values; any failure is swallowed and the caller is not told.
                ed.Entry(s).State = System.Data.Entity.EntityState.Modified;
                ed.SaveChanges();
            }

            catch (Exception)
            {
            }
        }
    }
}
